/*
 * Entity Framework Core migration helpers that set up SQL Server table definitions inside the
 * nested ColumnDefinitions class. DefineAppJobsColumns builds four column definitions and returns
 * them grouped in one object. Its return type matches the column type taken by
 * CreateAppJobQueueTagsTable, which adds that table's primary key and cascading foreign key.
 * CreateAppJobsTable does the same for a table described by thirty columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumn = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The key lambdas need the column object to expose Id and QueueId members.
            /// </summary>
            internal void CreateAppJobsTable(CreateTableBuilder<OperationBuilderTuple4<
                AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>> table)
            {
                table.PrimaryKey("PK_AppJobs12", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues12 also deletes every AppJobs12 row
                // whose QueueId holds that row's Id.
                table.ForeignKey(
                    name: "FK_AppJobs12_AppJobQueues12_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<AddColumn, AddColumn, AddColumn, AddColumn> DefineAppJobsColumns(ColumnsBuilder table)
            {
                // Identity "1, 1" has SQL Server generate Id values starting at 1 and rising by 1,
                // so inserts leave Id out.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                var queueId = table.Column<long>(type: "bigint", nullable: false);
                // The explicit type fixes the store column as nvarchar(max), and the 16384
                // maxLength is recorded alongside it.
                var startParameters = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                var data = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                // The four builders are passed to the constructor in declaration order.
                return new OperationBuilderQuad2<AddColumn, AddColumn, AddColumn, AddColumn>(id, queueId, startParameters, data);
            }

            internal void CreateAppJobQueueTagsTable(CreateTableBuilder<OperationBuilderQuad2<AddColumn, AddColumn, AddColumn, AddColumn>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags13", x => x.Id);
                // Deleting a queue in AppJobQueues13 removes its AppJobQueueTags13 rows through
                // this cascade.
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
