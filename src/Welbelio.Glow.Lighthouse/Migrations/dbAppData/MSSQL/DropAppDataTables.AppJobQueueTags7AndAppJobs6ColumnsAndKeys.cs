/*
 * Builds the key and foreign-key steps for two tables, plus one four-column layout, inside a
 * nested helper of the migration. The column method returns a typed holder, and the constraint
 * methods select its Id and QueueId members, so each table's columns must exist before its
 * constraints are added.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        #region Table Special Migrations
        private sealed partial class ColumnDefinitions
        {
            internal void BuildAppJobQueueTagsConstraints(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey(@"PK_AppJobQueueTags7", x => x.Id);
                // QueueId must match an existing AppJobQueues7.Id, so that table has to be created
                // first; with Cascade, deleting a queue row deletes its tag rows too.
                table.ForeignKey(
                          name: "FK_AppJobQueueTags7_AppJobQueues7_QueueId",
                          column: x => x.QueueId,
                          principalTable: "AppJobQueues7",
                          principalColumn: "Id",
                          onDelete: ReferentialAction.Cascade);
            }
            internal void BuildAppJobsConstraints(CreateTableBuilder<OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey(@"PK_AppJobs6", x => x.Id);
                // This key points at AppJobQueues6, which must already exist; Cascade removes a
                // queue's job rows when the queue row is deleted.
                table.ForeignKey(
                          name: "FK_AppJobs6_AppJobQueues6_QueueId",
                          column: x => x.QueueId,
                          principalTable: "AppJobQueues6",
                          principalColumn: "Id",
                          onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// The returned holder has the same type that BuildAppJobQueueTagsConstraints accepts.
            /// </summary>
            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildAppJobsColumns3(ColumnsBuilder table)
            {
                // Argument order fixes which holder slot names each column. The identity uses seed
                // 1 and step 1, so rows get 1, then 2. The explicit nvarchar(max) type is what SQL
                // Server receives, whatever maxLength says.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                         table.Column<long>(type: "bigint", nullable: false)
                                                .Annotation("SqlServer:Identity", @"1, 1"),
                         table.Column<long>(type: "bigint", nullable: false),
                         table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                         table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
        }
        #endregion
    }
}
