/*
 * Sets up the keys and columns for two tables in an Entity Framework Core migration: a
 * machine-states table and a machine-tag link table. The aliases fix the generic row records so
 * that each positional parameter holds a column builder. The column method fills one such record,
 * and the key methods receive a CreateTableBuilder typed by the same record, so their lambdas pick
 * columns by property.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using MachineStateColumns = global::MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using MachineTagColumns = global::MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using MachineTagKeyColumns = global::MachineTagKey<ColumnBuilder, ColumnBuilder>;

    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Keys the state table by its own Id column and ties each state to a parent machine.
            /// </summary>
            internal void DefineMachineStateKeys(CreateTableBuilder<MachineStateColumns> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates33", x => x.Id);
                // With cascade, deleting a row in AppFSMMachines33 also deletes every state row
                // whose FSMId points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates33_AppFSMMachines33_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagColumns DefineMachineStateColumns12(ColumnsBuilder table)
            {
                // The three columns are positional, so their order must match the parameters of
                // the row type. The text column is nullable, so a row may have no value. Its
                // maxLength of 16384 is model metadata; the column itself is nvarchar(max).
                return new MachineTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Gives the link table a composite primary key plus one cascading foreign key for each
            /// half of that key.
            /// </summary>
            internal void DefineMachineTagKeys(CreateTableBuilder<MachineTagColumns> table)
            {
                // The key columns are listed as FSMId then TagId, and this order sets the column
                // order of the composite key. Each pair can appear only once.
                table.PrimaryKey("PK_AppFSMMachineTag33", x => new MachineTagKeyColumns(x.FSMId, x.TagId));
                // Deleting a bucket tag removes every link row that uses it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMBucketTags33_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine removes all of its tag links.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMMachines33_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
