/*
 * Defines keys and foreign keys for two tables in an Entity Framework Core migration, and builds
 * the three columns of the tag table's row. The two create-table methods add only constraints to a
 * table builder whose columns are already set, so the Id, FSMId and TagId columns they refer to
 * must exist on the row type. Both tables depend on AppFSMMachines5 through cascading foreign
 * keys.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes the builder for an 18-column row, of which only Id and FSMId are used here.
            /// </summary>
            internal void CreateMachineStatesTable12(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates5", x => x.Id);
                // Cascade means that deleting a row in AppFSMMachines5 also deletes its rows in
                // AppFSMMachineStates5.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates5_AppFSMMachines5_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines5",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Creates three columns in order and passes them by position to the row constructor: a
            /// non-null uniqueidentifier, a non-null bigint, and a nullable nvarchar(max) string
            /// capped at 16384 characters.
            /// </summary>
            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildMachineStateColumns6(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable12(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key is composite over FSMId and TagId, so each tag can be linked to a given
                // machine only once.
                table.PrimaryKey("PK_AppFSMMachineTag5", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Deleting a tag from AppFSMBucketTags5 deletes every link row that points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag5_AppFSMBucketTags5_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags5",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine likewise deletes its tag links.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag5_AppFSMMachines5_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines5",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
