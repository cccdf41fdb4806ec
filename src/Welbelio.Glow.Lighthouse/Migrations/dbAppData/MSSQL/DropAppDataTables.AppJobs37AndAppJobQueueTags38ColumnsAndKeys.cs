/*
 * Supplies helper methods for a SQL Server migration that declare two tables' columns and
 * constraints. One method builds four column operations: an identity key, a queue reference and
 * two nullable text columns. The other two set a primary key on Id and a cascading foreign key
 * from QueueId to the matching queue table's Id.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

using AppJobColumns = OperationBuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>;
using AppJobQueueTagColumns = OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp>;

public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// The key lambdas pick column builders out of the job-column tuple. Deleting a queue row
        /// in AppJobQueues37 removes its jobs, while updates to the queue key are not propagated.
        /// </summary>
        internal void CreateAppJobsTable11(CreateTableBuilder<AppJobColumns> table)
        {
            table.PrimaryKey("PK_AppJobs37", x => x.Id);
            table.ForeignKey(
                "FK_AppJobs37_AppJobQueues37_QueueId",
                x => x.QueueId,
                "AppJobQueues37",
                "Id",
                principalSchema: null,
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Returns the columns in the order id, queueId, then the two text columns, packed into the
        /// four-slot tuple that the tags table's key lambdas read from.
        /// </summary>
        internal AppJobQueueTagColumns DefineAppJobColumns14(ColumnsBuilder table)
        {
            // Seed 1 and increment 1, so the first inserted row gets 1 and the next gets 2.
            var id = table.Column<long>(type: "bigint", nullable: false)
                .Annotation("SqlServer:Identity", "1, 1");
            var queueId = table.Column<long>(type: "bigint", nullable: false);
            // The type string is emitted as given, so the 16384 length is recorded on the
            // operation and does not narrow nvarchar(max).
            var maxText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
            var boundedText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
            return new AppJobQueueTagColumns(id, queueId, maxText, boundedText);
        }

        internal void CreateAppJobQueueTagsTable11(CreateTableBuilder<AppJobQueueTagColumns> table)
        {
            // Mirrors the jobs table setup, but points at AppJobQueues38, again cascading on
            // delete only.
            table.PrimaryKey("PK_AppJobQueueTags38", x => x.Id);
            table.ForeignKey(
                "FK_AppJobQueueTags38_AppJobQueues38_QueueId",
                x => x.QueueId,
                "AppJobQueues38",
                "Id",
                principalSchema: null,
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
        }
    }
}
