/*
 * Supplies the column and key definitions a SQLite migration uses when it creates the AppJobs7 and
 * AppJobQueueTags8 tables. DefineAppJobQueueTagsColumns builds the four AppJobQueueTags8 columns
 * for a create-table call, and the two Configure helpers then add each table's primary key and its
 * foreign key to a queue table on the resulting table builder.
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
            internal void ConfigureAppJobsTable(CreateTableBuilder<OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key and foreign key pick their columns through lambdas over the column
                // builder type, so x.Id and x.QueueId have to be members of that type.
                table.PrimaryKey("PK_AppJobs7", x => x.Id);
                // Cascade delete means deleting a row in AppJobQueues7 also deletes the AppJobs7
                // rows that point to it.
                table.ForeignKey(
                    name: "FK_AppJobs7_AppJobQueues7_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues7",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppJobQueueTagsColumns(ColumnsBuilder table)
            {
                // The columns are an autoincrementing 64-bit INTEGER, a required INTEGER, and two
                // nullable TEXT columns of at most 16384 characters, passed to the constructor in
                // this order.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void ConfigureAppJobQueueTagsTable(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags8", x => x.Id);
                // This mirrors the AppJobs7 setup, but the reference targets AppJobQueues8, and
                // deleting a queue removes its tags.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags8_AppJobQueues8_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
