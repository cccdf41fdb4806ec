/*
 * Adds the primary key and a cascading foreign key to the AppFSMMachines25 table while that table
 * is being created in this migration.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The builder's column type is a tuple of 24 column builders, and the lambdas below
            /// read its Id and BucketId members. The method only adds constraints and does not
            /// define columns.
            /// </summary>
            internal void BuildMachinesTable9(CreateTableBuilder<global::ColumnBuilderTuple2<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key is Id alone.
                table.PrimaryKey("PK_AppFSMMachines25", x => x.Id);
                // Every BucketId must match an existing AppFSMBuckets25 Id. Deleting a bucket row
                // makes the database delete its machine rows too.
                table.ForeignKey(
                    name: "FK_AppFSMMachines25_AppFSMBuckets25_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
