/*
 * Supplies part of the PostgreSQL initial schema: primary and foreign keys for AppJobs42, a
 * four-column definition tuple whose type the AppJobQueueTags43 key method takes as its table
 * type, and that table's keys. Column building and key setup are separate steps; the key methods
 * select columns from the table's column tuple through lambdas like x => x.Id.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppJobColumns = global::OperationBuilderTuple4<
        ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
        ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
        ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
        ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
        ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
        ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;
    using AppJobQueueTagColumns = global::OperationBuilderQuad2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;

    /// <inheritdoc />
    public partial class InitialSchema
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes a table builder typed over the thirty-column AppJobColumns tuple, so the
            /// lambdas below resolve against that tuple's Id and QueueId members.
            /// </summary>
            internal void CreateAppJobsTable18(CreateTableBuilder<AppJobColumns> table)
            {
                table.PrimaryKey("PK_AppJobs42", x => x.Id);
                // Deleting a row in AppJobQueues42 cascades to every AppJobs42 row whose QueueId
                // references it.
                table.ForeignKey(
                    name: "FK_AppJobs42_AppJobQueues42_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds four columns in order: an identity-by-default bigint, a required bigint, and
            /// two nullable strings capped at 16384 characters; only the first is
            /// database-generated, so inserts must supply the second.
            /// </summary>
            internal AppJobQueueTagColumns BuildAppJobColumns7(ColumnsBuilder table)
            {
                return new AppJobQueueTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Expects the table built from the tuple above, keying it by Id.
            /// </summary>
            internal void CreateAppJobQueueTagsTable17(CreateTableBuilder<AppJobQueueTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags43", x => x.Id);
                // Removing an AppJobQueues43 row cascades to its tag rows; this targets
                // AppJobQueues43, not the AppJobQueues42 table used for jobs.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags43_AppJobQueues43_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues43",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
