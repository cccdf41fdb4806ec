/*
 * Supplies part of the initial PostgreSQL schema: the column definitions for a four-column table,
 * and the keys for the AppJobs12 and AppJobQueueTags13 tables. Each key method receives a
 * CreateTableBuilder typed by a column tuple. It adds a primary key on Id and a cascading foreign
 * key from QueueId to the Id of a queue table. These methods run inside a table creation whose
 * columns are already defined.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppJobsColumns = OperationBuilderTuple4<
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using AppJobQueueTagsColumns = OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddAppJobsTable(CreateTableBuilder<AppJobsColumns> table)
            {
                table.PrimaryKey("PK_AppJobs12", x => x.Id);
                // Deleting a row in AppJobQueues12 also deletes every AppJobs12 row whose QueueId
                // refers to it.
                table.ForeignKey(
                    name: "FK_AppJobs12_AppJobQueues12_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns the AppJobQueueTagsColumns tuple type, so its result matches the builder
            /// type that AddAppJobQueueTagsTable expects.
            /// </summary>
            internal AppJobQueueTagsColumns DefineAppJobsColumns(ColumnsBuilder table)
            {
                // The columns are, in order: a bigint identity that PostgreSQL fills when no value
                // is supplied, a required bigint, and two optional strings of up to 16384
                // characters each.
                return new AppJobQueueTagsColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void AddAppJobQueueTagsTable(CreateTableBuilder<AppJobQueueTagsColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags13", x => x.Id);
                // Cascade removes tag rows together with the AppJobQueues13 queue they belong to.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags13_AppJobQueues13_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues13",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
