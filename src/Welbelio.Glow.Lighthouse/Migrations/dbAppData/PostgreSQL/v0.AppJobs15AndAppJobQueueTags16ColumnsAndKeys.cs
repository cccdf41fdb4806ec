/*
 * Supplies parts of an Entity Framework Core migration for PostgreSQL: one method builds four
 * column definitions, and two methods add a primary key and a cascading foreign key to a table
 * under construction. The key methods take a CreateTableBuilder typed over a column tuple and pick
 * columns through its Id and QueueId members. They are therefore meant to be called from a
 * CreateTable constraints step whose columns step produced that tuple type.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppJobColumns = global::OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using AppJobQueueTagColumns = global::OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Deleting a row in AppJobQueues15 also deletes the rows here whose QueueId points to
            /// it, because of the cascade rule.
            /// </summary>
            internal void CreateAppJobsTable3(CreateTableBuilder<AppJobColumns> table)
            {
                table.PrimaryKey("PK_AppJobs15", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobs15_AppJobQueues15_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues15",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal AppJobQueueTagColumns DefineAppJobColumns(ColumnsBuilder table)
            {
                // With identity by default, PostgreSQL generates the Id when an insert leaves it
                // out, but it still accepts an explicit value.
                ColumnBuilder id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                ColumnBuilder queueId = table.Column<long>(type: "bigint", nullable: false);
                // The maxLength of 16384 matches the varchar size, so the model and the database
                // column agree on the limit, and null is allowed.
                ColumnBuilder firstTextColumn = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                ColumnBuilder secondTextColumn = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                // The argument order sets which builder each tuple member holds.
                return new AppJobQueueTagColumns(id, queueId, firstTextColumn, secondTextColumn);
            }

            internal void CreateAppJobQueueTagsTable3(CreateTableBuilder<AppJobQueueTagColumns> table)
            {
                // Deleting a row in AppJobQueues16 also deletes its tag rows here, through the
                // cascade rule on QueueId.
                table.PrimaryKey("PK_AppJobQueueTags16", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobQueueTags16_AppJobQueues16_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
