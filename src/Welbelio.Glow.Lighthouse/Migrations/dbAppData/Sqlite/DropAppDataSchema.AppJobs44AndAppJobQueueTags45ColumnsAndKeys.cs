/*
 * Defines columns and keys for two SQLite tables inside the DropAppDataSchema migration. One
 * method builds four column builders for the queue tag table. Two methods add a primary key and a
 * cascading foreign key to a queue table on the jobs and queue tag tables. The key methods select
 * the Id and QueueId members of the column objects, so they need a table builder whose columns are
 * already defined.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using AppJobColumns = OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using AppJobQueueTagColumns = OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Needs a builder whose columns already exist, because the key lambdas pick members of
            /// that column object.
            /// </summary>
            internal void BuildAppJobsTable17(CreateTableBuilder<AppJobColumns> table)
            {
                table.PrimaryKey("PK_AppJobs44", x => x.Id);
                // With cascade, deleting a row in AppJobQueues44 also deletes the AppJobs44 rows
                // whose QueueId points to it.
                table.ForeignKey(
                    name: "FK_AppJobs44_AppJobQueues44_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal AppJobQueueTagColumns DefineAppJobColumns11(ColumnsBuilder table)
            {
                // Arguments are positional: an auto-incremented 64-bit key, a required integer,
                // then two nullable TEXT columns declared with a maximum length of 16384.
                return new AppJobQueueTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void BuildAppJobQueueTagsTable17(CreateTableBuilder<AppJobQueueTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags45", x => x.Id);
                // Uses the same cascade rule, pointing at AppJobQueues45, so deleting a queue
                // there also removes its tags.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags45_AppJobQueues45_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
