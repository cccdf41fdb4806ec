/*
 * Defines columns and keys for two PostgreSQL tables built by this migration: a machine state
 * table keyed on Id and tied to AppFSMMachines22, and a machine tag link table tying
 * AppFSMMachines22 to AppFSMBucketTags22. The constraint methods take a CreateTableBuilder typed
 * by the row shape, so each applies only to a table whose columns were built as that row type.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddMachineStateConstraints(CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates22", x => x.Id);
                // With cascade, deleting a row in AppFSMMachines22 also deletes every state row
                // whose FSMId points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates22_AppFSMMachines22_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Passes three columns in constructor order: a required uuid, a required bigint and an
            /// optional text column capped at 16384 characters. Which row members they fill depends
            /// on the MachineTagRow constructor.
            /// </summary>
            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> DefineMachineStateColumns8(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void AddMachineTagConstraints(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The composite key spans FSMId and TagId, so a tag may link to many machines, but
                // each machine–tag pair can appear only once.
                table.PrimaryKey("PK_AppFSMMachineTag22", x => new MachineTagKey<ColumnOp, ColumnOp>(x.FSMId, x.TagId));
                // Deleting a parent row in either AppFSMBucketTags22 or AppFSMMachines22 removes
                // the matching link rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag22_AppFSMBucketTags22_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag22_AppFSMMachines22_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
