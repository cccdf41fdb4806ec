using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        /// <summary>
        /// Holds the table setup for this migration. The constraint names given here are the ones
        /// created in the database.
        /// </summary>
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureMachineStateTable(CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates28", x => x.Id);
                // Deleting a row in AppFSMMachines28 also deletes every state row whose FSMId
                // points at it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates28_AppFSMMachines28_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> BuildStateColumns(ColumnsBuilder table)
            {
                // The arguments are positional, so their order must match MachineTagRow's
                // constructor. The Guid is stored as 36-character text with an ASCII collation,
                // one byte per character.
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void CreateMachineTagTable4(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The key is the pair of FSMId and TagId, so a machine can carry a given tag only
                // once.
                table.PrimaryKey("PK_AppFSMMachineTag28", x => new MachineTagKey<ColumnOp, ColumnOp>(x.FSMId, x.TagId));
                // Deleting either parent removes the link row, so no link outlives its machine or
                // its tag.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag28_AppFSMBucketTags28_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag28_AppFSMMachines28_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
