/*
 * Supplies the table-building steps that an EF Core migration for SQLite uses to create a
 * machine-states table and a machine-to-tag link table. CreateMachineStatesTable5 and
 * CreateMachineTagTable3 receive a CreateTableBuilder typed by a row of column builders and attach
 * keys and foreign keys to it. DefineMachineStateColumns5 produces the three-column row shape that
 * CreateMachineTagTable3 expects.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateMachineStatesTable5(CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // Both the key and the foreign key refer to row members, so the columns lambda
                // that builds the row must already define Id and FSMId.
                table.PrimaryKey("PK_AppFSMMachineStates23", x => x.Id);
                // Cascade means deleting a row in AppFSMMachines23 also deletes its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates23_AppFSMMachines23_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> DefineMachineStateColumns5(ColumnsBuilder table)
            {
                // Constructor argument order decides which row member each column binds to: a
                // non-null GUID stored as TEXT, a non-null 64-bit INTEGER, and optional TEXT
                // capped at 16384 characters.
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable3(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The composite key allows each FSMId and TagId pair only once.
                table.PrimaryKey("PK_AppFSMMachineTag23", x => new { x.FSMId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag23_AppFSMBucketTags23_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With cascade on both foreign keys, deleting either the tag or the machine
                // removes their link rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag23_AppFSMMachines23_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
