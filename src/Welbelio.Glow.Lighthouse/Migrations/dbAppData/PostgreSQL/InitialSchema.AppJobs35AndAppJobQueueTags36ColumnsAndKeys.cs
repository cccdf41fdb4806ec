/*
 * Supplies the column and constraint definitions for part of the initial PostgreSQL schema
 * migration, covering the AppJobs35 and AppJobQueueTags36 tables. DefineAppJobColumns7 returns the
 * same tuple type that CreateAppJobQueueTagsTable13 receives, so together they give the columns
 * and the keys of one table. Each table method sets a primary key on Id and a cascading foreign
 * key from QueueId to a queue table.
 */
#nullable disable

using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
    using AppJobColumns = global::OperationBuilderTuple4<
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using AppJobQueueTagColumns = global::OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Id and QueueId are read from the column tuple, so the keys bind to those column
            /// builders.
            /// </summary>
            internal void CreateAppJobsTable13(CreateTableBuilder<AppJobColumns> table)
            {
                table.PrimaryKey("PK_AppJobs35", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues35 also deletes every AppJobs35 row
                // whose QueueId points at it.
                table.ForeignKey(
                    name: "FK_AppJobs35_AppJobQueues35_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal AppJobQueueTagColumns DefineAppJobColumns7(ColumnsBuilder table)
            {
                // The first column is a bigint identity generated "by default", so PostgreSQL
                // fills it when no value is given but still accepts an explicit one. The second
                // column is a required bigint. The last two are optional strings of at most 16384
                // characters.
                return new AppJobQueueTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateAppJobQueueTagsTable13(CreateTableBuilder<AppJobQueueTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags36", x => x.Id);
                // As with jobs, deleting a row in AppJobQueues36 removes the tag rows that
                // reference it.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags36_AppJobQueues36_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
