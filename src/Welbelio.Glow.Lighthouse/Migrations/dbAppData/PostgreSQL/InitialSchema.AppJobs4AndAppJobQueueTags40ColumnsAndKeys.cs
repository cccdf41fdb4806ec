/*
 * Supplies key and column definitions to the PostgreSQL schema migration as helpers on a nested
 * class. Two methods take a table builder whose columns are already declared and add a primary key
 * on Id plus a foreign key from QueueId to a queue table. A third builds four column definitions,
 * and its return type matches the column type that the queue-tags key method expects.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds only constraints, so the builder passed in must already carry the Id and
            /// QueueId columns that the lambdas select.
            /// </summary>
            internal void CreateJobsTable2(CreateTableBuilder<OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobs4", x => x.Id);
                // With Restrict, deleting a row in AppJobQueues4 fails while any AppJobs4 row
                // still points to it through QueueId.
                table.ForeignKey(
                    name: "FK_AppJobs4_AppJobQueues4_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
            }

            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineJobColumns5(ColumnsBuilder table)
            {
                // The order of the columns here sets which value fills each slot of the returned
                // builder.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateQueueTagsTable2(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags40", x => x.Id);
                // Same Restrict rule as the jobs table, here pointing at AppJobQueues40.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags40_AppJobQueues40_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
            }
        }
    }
}
