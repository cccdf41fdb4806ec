/*
 * Supplies the column and key definitions used when creating two job-related SQLite tables.
 * Columns are built as a positional tuple of column builders, and the create-table callbacks reach
 * those columns through the tuple's Id and QueueId members to declare a primary key and a
 * cascading foreign key.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using AppJobsColumns = global::OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using AppJobQueueTagsColumns = global::OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Declares the primary key on Id and links QueueId to AppJobQueues45 with cascade
            /// delete, so deleting a queue row also deletes every row here that references it.
            /// </summary>
            internal void CreateAppJobsTable13(CreateTableBuilder<AppJobsColumns> table)
            {
                table.PrimaryKey("PK_AppJobs45", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobs45_AppJobQueues45_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds four columns in fixed order: an auto-incrementing 64-bit integer, a required
            /// 64-bit integer, and two nullable text columns capped at 16384 characters each. The
            /// argument order decides which tuple member each column becomes.
            /// </summary>
            internal AppJobQueueTagsColumns BuildAppJobsColumns4(ColumnsBuilder table)
            {
                return new AppJobQueueTagsColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Uses the same key layout as the jobs table, but the cascade runs from
            /// AppJobQueues46.
            /// </summary>
            internal void CreateAppJobQueueTagsTable13(CreateTableBuilder<AppJobQueueTagsColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags46", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobQueueTags46_AppJobQueues46_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
