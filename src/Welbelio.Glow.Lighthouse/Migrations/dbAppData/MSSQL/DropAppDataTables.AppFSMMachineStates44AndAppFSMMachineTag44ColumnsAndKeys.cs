/*
 * Supplies the column and key definitions for two tables in a SQL Server migration: the
 * machine-state table and the link table between machines and tags. DefineTableColumns4 builds the
 * link table's three columns and wraps them in a MachineTagRow. Each key method receives a
 * CreateTableBuilder typed on its table's row shape, so its lambdas can pick columns by name. Both
 * tables point back to AppFSMMachines44, so that table must exist before their foreign keys are
 * added.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddMachineStatesKeys(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // States are keyed by their own Id alone, and deleting a machine cascades to all
                // of its state rows.
                table.PrimaryKey("PK_AppFSMMachineStates44", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates44_AppFSMMachines44_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The two key columns are non-nullable, as primary-key columns must be, and only the
            /// text column may hold null.
            /// </summary>
            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineTableColumns4(ColumnsBuilder table)
            {
                var fsmIdColumn = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var tagIdColumn = table.Column<long>(type: "bigint", nullable: false);
                var textColumn = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(fsmIdColumn, tagIdColumn, textColumn);
            }

            internal void AddMachineTagKeys4(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key lets each tag appear at most once per machine, while one tag
                // may still be linked to many machines.
                table.PrimaryKey("PK_AppFSMMachineTag44", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Deleting a bucket tag removes every link row that uses it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag44_AppFSMBucketTags44_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine also removes its tag links, as it does its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag44_AppFSMMachines44_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
