/*
 * Defines schema parts for a SQLite EF Core migration: one method builds four column definitions,
 * and two methods take a table builder whose columns are already declared and add a primary key on
 * Id and a cascading foreign key from QueueId to a queue table's Id. The key methods rely on the
 * column object exposing Id and QueueId, so they must run inside the CreateTable call whose
 * columns lambda produced that object.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateAppJobsTable2(CreateTableBuilder<OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key name is fixed text that EF Core uses as the constraint name.
                table.PrimaryKey("PK_AppJobs11", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues11 also deletes every job row whose
                // QueueId points to it.
                table.ForeignKey(
                    name: "FK_AppJobs11_AppJobQueues11_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues11",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildAppJobsColumns(ColumnsBuilder table)
            {
                // The first column is a non-null 64-bit integer with SQLite AUTOINCREMENT, so ids
                // are not reused after deletion. The second is a required integer. The last two
                // are nullable TEXT, and SQLite does not enforce their 16384 maxLength.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void CreateAppJobQueueTagsTable2(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // This follows the same pattern as the jobs table, but the key and the cascading
                // foreign key target AppJobQueueTags12 and AppJobQueues12.
                table.PrimaryKey("PK_AppJobQueueTags12", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobQueueTags12_AppJobQueues12_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
