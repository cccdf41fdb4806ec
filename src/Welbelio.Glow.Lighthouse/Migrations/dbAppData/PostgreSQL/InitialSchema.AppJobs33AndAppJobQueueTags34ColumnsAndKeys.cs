/*
 * Configures parts of two tables in the initial PostgreSQL schema: AppJobs33 and AppJobQueueTags34
 * each get a named primary key on Id and a cascading foreign key from QueueId to a queue table. A
 * four-column set is also defined, returned as the same tuple type that the tag-table configurator
 * accepts. These helpers only act on builders handed to them, so the caller must build each table
 * with the matching column tuple type.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The lambdas below read Id and QueueId from the thirty-column tuple, so the table
            /// must be created with exactly that tuple type.
            /// </summary>
            internal void ConfigureAppJobsTable(
                CreateTableBuilder<OperationBuilderTuple4<
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The explicit name fixes the constraint name in the database, so later migrations
                // can refer to it.
                _ = table.PrimaryKey("PK_AppJobs33", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues33 also deletes every AppJobs33 row
                // whose QueueId points to it.
                _ = table.ForeignKey(
                    name: "FK_AppJobs33_AppJobQueues33_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Columns are matched to the tuple by position, so changing the argument order changes
            /// which column each member stands for.
            /// </summary>
            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppJobsColumns3(ColumnsBuilder table)
            {
                // IdentityByDefaultColumn lets PostgreSQL generate the first bigint when an insert
                // leaves it out, while still accepting an explicit value.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureAppJobQueueTagsTable2(
                CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                _ = table.PrimaryKey("PK_AppJobQueueTags34", x => x.Id);
                // Same cascade rule as above: removing an AppJobQueues34 row removes its tag rows.
                _ = table.ForeignKey(
                    name: "FK_AppJobQueueTags34_AppJobQueues34_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
