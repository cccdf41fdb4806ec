/*
 * Declares SQLite table schema pieces for an Entity Framework Core migration: the columns of a
 * machine-tag link table, and the keys of the machine-state and machine-tag tables.
 * CreateMachineColumns returns a row of three column builders, and the Configure methods refer to
 * that row's properties through lambdas when they declare primary and foreign keys.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureMachineStates2(CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // Machine-state rows are keyed on Id alone; the foreign key below cascades, so
                // deleting a machine in AppFSMMachines21 deletes its state rows.
                table.PrimaryKey("PK_AppFSMMachineStates21", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates21_AppFSMMachines21_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> CreateMachineColumns(ColumnsBuilder table)
            {
                // The SQLite provider stores the Guid as TEXT and the long as INTEGER; only the
                // third column may be null, capped at 16384 characters.
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void ConfigureMachineTags(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The composite key on FSMId and TagId lets each tag link to a given machine at
                // most once.
                table.PrimaryKey("PK_AppFSMMachineTag21", x => new { x.FSMId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag21_AppFSMBucketTags21_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Both foreign keys cascade, so deleting either the tag or the machine removes the
                // link row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag21_AppFSMMachines21_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
