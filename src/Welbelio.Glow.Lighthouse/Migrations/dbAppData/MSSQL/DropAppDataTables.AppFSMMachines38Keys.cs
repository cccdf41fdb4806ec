/*
 * Declares the keys for the AppFSMMachines38 table while it is built within the DropAppDataTables
 * migration: a method on the nested ColumnDefinitions class takes the table's create-table builder
 * and adds its primary key and a cascading foreign key to AppFSMBuckets38.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The columns type holds twenty-four column builders, but only its Id and BucketId
            /// members are read here, as selectors for the two constraints.
            /// </summary>
            internal void DefineMachinesTable3(CreateTableBuilder<ColumnBuilderTuple2<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The constraint name is what SQL Server records, so any later drop or rename of
                // this key must use the same string.
                table.PrimaryKey("PK_AppFSMMachines38", x => x.Id);
                // With Cascade, deleting an AppFSMBuckets38 row also deletes each machine row
                // whose BucketId holds that row's Id.
                table.ForeignKey(
                    name: "FK_AppFSMMachines38_AppFSMBuckets38_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets38",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }
        }
    }
}
