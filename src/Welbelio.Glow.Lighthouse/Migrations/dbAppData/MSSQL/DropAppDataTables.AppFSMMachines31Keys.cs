/*
 * Configures the keys of the AppFSMMachines31 table for the DropAppDataTables migration: a primary
 * key on Id and a foreign key from BucketId to AppFSMBuckets31.Id with cascade delete.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// The caller passes the builder from this table's CreateTable call, because the key
        /// lambdas read Id and BucketId from its column tuple.
        /// </summary>
        internal void BuildMachinesTable15(CreateTableBuilder<ColumnBuilderTuple2<
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppFSMMachines31", x => x.Id);
            // With Cascade, deleting a bucket row also deletes its machine rows. AppFSMBuckets31
            // must exist before this constraint is created.
            table.ForeignKey(
                name: "FK_AppFSMMachines31_AppFSMBuckets31_BucketId",
                column: x => x.BucketId,
                principalTable: "AppFSMBuckets31",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
