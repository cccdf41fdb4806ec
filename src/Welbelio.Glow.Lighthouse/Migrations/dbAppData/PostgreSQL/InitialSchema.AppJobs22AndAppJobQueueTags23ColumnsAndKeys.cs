/*
 * Supplies pieces of a PostgreSQL Entity Framework Core migration: one method returns the four
 * column builders for a table, and two methods add each table's primary key and cascading foreign
 * key. The column tuple a method returns is the type that a matching key method receives, so its
 * x.Id and x.QueueId selectors refer to those built columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppJobColumns = global::OperationBuilderTuple4<
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using AppJobQueueTagColumns = global::OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Names the Id column as primary key PK_AppJobs22 and ties QueueId to one queue row.
            /// </summary>
            internal void BuildAppJobsTable5(CreateTableBuilder<AppJobColumns> table)
            {
                table.PrimaryKey("PK_AppJobs22", x => x.Id);
                // Cascade makes the database delete a queue's job rows when that row in
                // AppJobQueues22 is deleted.
                table.ForeignKey(
                    name: "FK_AppJobs22_AppJobQueues22_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal AppJobQueueTagColumns DefineAppJobColumns2(ColumnsBuilder table)
            {
                // The first bigint uses Npgsql identity-by-default, so PostgreSQL generates a
                // value when an insert leaves it out but accepts one given explicitly; the two
                // text columns allow null and at most 16384 characters.
                return new AppJobQueueTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void BuildAppJobQueueTagsTable3(CreateTableBuilder<AppJobQueueTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags23", x => x.Id);
                // These tag rows point at AppJobQueues23, and cascade removes them when their
                // queue row is deleted.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags23_AppJobQueues23_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
