/*
 * Provides table-building parts for the PostgreSQL initial schema migration: one four-column
 * definition and the key setup for two tables, one referencing AppJobQueues25 and one referencing
 * AppJobQueues26. The key methods receive a create-table builder whose column object exposes Id
 * and QueueId, and the lambdas pick those properties. They only add constraints, so they belong in
 * the constraints step of a create-table call that already defines those columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds the primary key and the queue foreign key to AppJobs25, whose builder carries
            /// thirty columns.
            /// </summary>
            internal void BuildAppJobsTable6(CreateTableBuilder<OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobs25", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues25 deletes every AppJobs25 row whose
                // QueueId holds that row's Id.
                table.ForeignKey(
                    name: "FK_AppJobs25_AppJobQueues25_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds four columns in order: an identity bigint, a required bigint, and two
            /// nullable text columns of at most 16384 characters.
            /// </summary>
            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppJobColumns4(ColumnsBuilder table)
            {
                // IdentityByDefaultColumn lets PostgreSQL fill the first column when an insert
                // omits it, while still accepting an explicit value.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Applies the same key pattern as BuildAppJobsTable6 to AppJobQueueTags26, using the
            /// four-column builder.
            /// </summary>
            internal void BuildAppJobQueueTagsTable4(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags26", x => x.Id);
                // Deleting a row in AppJobQueues26 also removes its tag rows through this cascade.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags26_AppJobQueues26_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
