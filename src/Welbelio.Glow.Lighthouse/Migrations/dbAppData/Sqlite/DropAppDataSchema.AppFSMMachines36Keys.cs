/*
 * Adds the primary key and a cascading foreign key to the AppFSMMachines36 table, working on the
 * builder returned when that table is created in this migration.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The key lambdas pick columns from the builder's column object, so that object must
            /// expose Id and BucketId.
            /// </summary>
            internal void DefineMachinesTable5(CreateTableBuilder<global::ColumnBuilderTuple2<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Id alone identifies each machine row.
                table.PrimaryKey("PK_AppFSMMachines36", x => x.Id);
                // Each BucketId must match an existing AppFSMBuckets36 Id, and deleting a bucket
                // row also deletes its machine rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachines36_AppFSMBuckets36_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
