/*
 * Supplies SQL Server table settings for an Entity Framework Core migration. One method builds a
 * three-column row: a non-null uniqueidentifier, a non-null bigint and a nullable nvarchar(max)
 * capped at 16384 characters. The other two methods add primary and foreign keys to the
 * machine-state and machine-tag tables. Each key lambda picks columns through the row's
 * properties, so those properties must match the columns declared for the table.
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
            internal void ConfigureMachineStatesTable2(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates36", x => x.Id);
                // Cascade means that deleting a row in AppFSMMachines36 also deletes every state
                // row whose FSMId points at it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates36_AppFSMMachines36_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineMachineStateColumns13(ColumnsBuilder table)
            {
                // The arguments are positional, so their order must follow the row type's
                // constructor parameters.
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureMachineTagsTable2(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // This is a composite key with one row per FSMId and TagId pair, so the same tag
                // cannot be linked to a machine twice.
                table.PrimaryKey("PK_AppFSMMachineTag36", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Both links cascade, so deleting either the bucket tag or the machine removes the
                // linking row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag36_AppFSMBucketTags36_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag36_AppFSMMachines36_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
