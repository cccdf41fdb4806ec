/*
 * Supplies table-shape callbacks for an EF Core migration on SQL Server. One sets the key and
 * machine link of AppFSMMachineStates7, and one builds the three columns of AppFSMMachineTag7. A
 * third keys that table and links it to AppFSMBucketTags7 and AppFSMMachines7. The Build methods
 * take a CreateTableBuilder, so they fit a constraints step that reaches columns through the row's
 * properties.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable20(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key is the single Id column.
                table.PrimaryKey("PK_AppFSMMachineStates7", x => x.Id);
                // Cascade means deleting a row in AppFSMMachines7 also deletes its state rows in
                // the database.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates7_AppFSMMachines7_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines7",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineMachineStateColumns22(ColumnsBuilder table)
            {
                // The columns are passed by position, so their order must match the MachineTagRow
                // constructor. The string column is nullable with a maxLength of 16384, while its
                // store type stays nvarchar(max).
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagTable13(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key of FSMId and TagId allows one row per machine and tag pair and
                // rejects duplicates.
                table.PrimaryKey("PK_AppFSMMachineTag7", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag7_AppFSMBucketTags7_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags7",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With both foreign keys cascading, deleting either the tag or the machine removes
                // the linking row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag7_AppFSMMachines7_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines7",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
