/*
 * Sets up the keys of two tables, AppJobs30 and AppJobQueueTags31, while a migration creates them,
 * and builds a four-column set for a table. Each configure method receives the table builder whose
 * column object exposes Id and QueueId. It adds a primary key on Id and a cascading foreign key
 * from QueueId to the Id of a queue table, which must exist first.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureAppJobs(CreateTableBuilder<OperationBuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // SQL Server needs constraint names to be unique within a schema, so this fixed
                // name must not clash with another.
                table.PrimaryKey("PK_AppJobs30", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues30 also deletes every job row whose
                // QueueId points to it.
                table.ForeignKey(
                    name: "FK_AppJobs30_AppJobQueues30_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns four columns in order: an identity bigint, a required bigint and two
            /// nullable strings.
            /// </summary>
            internal OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineAppJobColumns9(ColumnsBuilder table)
            {
                return new OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureAppJobQueueTags(CreateTableBuilder<OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags31", x => x.Id);
                // This key points to AppJobQueues31, not AppJobQueues30, so tags are deleted along
                // with their queue in that table.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags31_AppJobQueues31_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
