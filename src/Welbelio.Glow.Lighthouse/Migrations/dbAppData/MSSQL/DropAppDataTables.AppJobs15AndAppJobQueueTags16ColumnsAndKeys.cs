/*
 * Defines key and column setup used by a SQL Server Entity Framework Core migration that builds
 * the AppJobs15 and AppJobQueueTags16 tables. The configure methods are meant to be passed as the
 * constraints callback of CreateTable and add a primary key on Id plus a cascading foreign key on
 * QueueId.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The thirty ColumnBuilder type arguments must match the columns object given to
            /// CreateTable, or the lambdas reading Id and QueueId will not compile.
            /// </summary>
            internal void ConfigureJobsTable(CreateTableBuilder<OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobs15", x => x.Id);
                // Cascade means deleting a row in AppJobQueues15 also deletes every AppJobs15 row
                // whose QueueId points at it.
                table.ForeignKey(
                    name: "FK_AppJobs15_AppJobQueues15_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues15",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineJobColumns(ColumnsBuilder table)
            {
                // Identity "1, 1" makes SQL Server number the first column itself, starting at 1
                // and adding 1 per row, so inserts give 1, 2, 3.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// The builder type matches the one DefineJobColumns returns, so its four columns can
            /// feed this table.
            /// </summary>
            internal void ConfigureJobQueueTagsTable(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags16", x => x.Id);
                // This key points at AppJobQueues16, not AppJobQueues15, and deleting a queue
                // there removes its tag rows.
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
