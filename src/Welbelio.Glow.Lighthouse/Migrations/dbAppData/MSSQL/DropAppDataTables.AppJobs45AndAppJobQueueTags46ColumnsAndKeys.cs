/*
 * Supplies SQL Server column and key definitions for tables created in an Entity Framework Core
 * migration. DefineAppJobColumns19 builds four column builders and wraps them in one object, which
 * is the same type BuildAppJobQueueTagsTable14 expects for its table. The two key methods pick
 * columns through lambdas on that object, so the columns must be defined before keys are added.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildAppJobsTable14(CreateTableBuilder<OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Sets the table's primary key on its Id column.
                table.PrimaryKey("PK_AppJobs45", x => x.Id);
                // Cascade means deleting a row in AppJobQueues45 also deletes every AppJobs45 row
                // whose QueueId points to it.
                table.ForeignKey(
                    name: "FK_AppJobs45_AppJobQueues45_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppJobColumns19(ColumnsBuilder table)
            {
                // The first column is an identity column: with seed and step "1, 1", SQL Server
                // numbers new rows 1, 2, 3 and so on. The two text columns keep the nvarchar(max)
                // store type even though they also carry a maxLength of 16384.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void BuildAppJobQueueTagsTable14(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags46", x => x.Id);
                // Cascade means deleting a queue in AppJobQueues46 also removes the tag rows whose
                // QueueId points to it.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags46_AppJobQueues46_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
