/*
 * Supplies table-building steps for an Entity Framework Core migration on SQLite. They set the
 * keys for a machine-states table and a machine-tag link table, and build a three-column row. The
 * row that BuildMachineStateColumns4 returns has the same type that CreateMachineTagTable6's
 * builder takes, so its properties are what that method's key lambdas select.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using MachineStateColumns = global::MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>;
    using MachineTagColumns = global::MachineTagRow<ColumnOp, ColumnOp, ColumnOp>;

    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateMachineStatesTable7(CreateTableBuilder<MachineStateColumns> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates31", x => x.Id);
                // Cascade delete means that removing a row from AppFSMMachines31 also removes
                // every state whose FSMId points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates31_AppFSMMachines31_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagColumns BuildMachineStateColumns4(ColumnsBuilder table)
            {
                // The arguments are matched to the row's constructor parameters by position, so
                // their order decides which property gets each column. Guid is stored as TEXT on
                // SQLite. long is stored as INTEGER. The string column is nullable and capped at
                // 16384.
                return new MachineTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable6(CreateTableBuilder<MachineTagColumns> table)
            {
                // The composite key lets each FSMId and TagId pair appear only once.
                table.PrimaryKey("PK_AppFSMMachineTag31", x => new { x.FSMId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag31_AppFSMBucketTags31_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With this cascade and the one above, deleting either the tag or the machine
                // removes the link row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag31_AppFSMMachines31_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
