/*
 * Defines the keys of the AppFSMMachines1 table in the initial PostgreSQL migration: a primary key
 * on Id and a cascading foreign key from BucketId to AppFSMBuckets1.Id.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// The builder is typed over a ColumnBuilderTuple2 of 24 column builders, and the lambdas
        /// below pick the Id and BucketId columns from it.
        /// </summary>
        internal void ConfigureAppFSMMachines1(CreateTableBuilder<ColumnBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppFSMMachines1", x => x.Id);
            // Cascade means deleting an AppFSMBuckets1 row also deletes every AppFSMMachines1 row
            // whose BucketId matches its Id.
            table.ForeignKey(
                name: "FK_AppFSMMachines1_AppFSMBuckets1_BucketId",
                column: x => x.BucketId,
                principalTable: "AppFSMBuckets1",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
