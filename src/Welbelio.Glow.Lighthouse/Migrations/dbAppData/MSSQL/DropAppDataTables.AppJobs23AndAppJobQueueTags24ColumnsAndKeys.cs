/*
 * Defines columns and keys for two SQL Server tables in an Entity Framework Core migration.
 * DefineAppJobColumns7 builds four column operations: an identity Id, a required QueueId, and
 * nullable Content and Name. The two Create…Table4 methods run inside table-creation builders.
 * Each one sets a primary key on Id and a cascading foreign key from QueueId to a queue table.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateAppJobsTable4(CreateTableBuilder<OperationBuilderTuple4<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // The lambda picks the Id member of the column group passed to the builder. The
                // key is then built from that member's column.
                table.PrimaryKey("PK_AppJobs23", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues23 also deletes every row here whose
                // QueueId points at it.
                table.ForeignKey(
                    name: "FK_AppJobs23_AppJobQueues23_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineAppJobColumns7(ColumnsBuilder table)
            {
                // Identity "1, 1" means seed 1 and increment 1, so the first inserted row gets Id
                // 1 and the next gets 2.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                var queueId = table.Column<long>(type: "bigint", nullable: false);
                var content = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                var name = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                // The builders are returned as the same grouped type that
                // CreateAppJobQueueTagsTable4 receives. That lets its key lambdas reach the Id and
                // QueueId columns.
                return new OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(id, queueId, content, name);
            }

            internal void CreateAppJobQueueTagsTable4(CreateTableBuilder<OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags24", x => x.Id);
                // Same cascading link as above, but to AppJobQueues24. Removing a queue there
                // deletes its tag rows.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags24_AppJobQueues24_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues24",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
