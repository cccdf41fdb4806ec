/*
 * Sets the keys for the AppFSMMachines46 table in the initial PostgreSQL schema migration. It
 * works on a table builder typed by the 24-column tuple alias declared below, so each key picks
 * its column through a lambda over that tuple.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppFSMMachines46Columns = global::ColumnBuilderTuple2<
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureAppFSMMachines46Constraints(CreateTableBuilder<AppFSMMachines46Columns> table)
            {
                // The primary key sits on the Id column alone.
                table.PrimaryKey("PK_AppFSMMachines46", x => x.Id);
                // Each BucketId must match an existing AppFSMBuckets46 Id, and deleting a bucket
                // row also deletes the machine rows that point to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachines46_AppFSMBuckets46_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
