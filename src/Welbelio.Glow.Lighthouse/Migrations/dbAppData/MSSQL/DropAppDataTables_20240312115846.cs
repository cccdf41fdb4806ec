/*
 * Supplies column and constraint helpers for a SQL Server migration covering job, job queue and
 * queue tag tables. One method builds the four tag table columns and returns them bundled
 * together. The two constraint methods each take a table builder and add a primary key on Id and a
 * cascading foreign key from QueueId to a queue table's Id. Columns therefore have to be created
 * before their constraints are configured.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

/// <inheritdoc />
public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal void ConfigureAppJobsConstraints(CreateTableBuilder<OperationBuilderTuple4<
            ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
            ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
            ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
        {
            table.PrimaryKey("PK_AppJobs14", x => x.Id);
            // Cascade means deleting a row in AppJobQueues14 also deletes the jobs that point to
            // it.
            table.ForeignKey(
                name: "FK_AppJobs14_AppJobQueues14_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues14",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        internal OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp> CreateAppJobQueueTagsColumns(ColumnsBuilder table)
        {
            // The identity annotation makes SQL Server number ids from 1 upward in steps of 1.
            var id = table.Column<long>(type: "bigint", nullable: false)
                .Annotation("SqlServer:Identity", "1, 1");
            var queueId = table.Column<long>(type: "bigint", nullable: false);
            // Both text columns are nullable nvarchar(max) columns with a declared length limit of
            // 16384 characters.
            var firstText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
            var secondText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
            return new OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(id, queueId, firstText, secondText);
        }

        internal void ConfigureAppJobQueueTagsConstraints(CreateTableBuilder<OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
        {
            table.PrimaryKey("PK_AppJobQueueTags15", x => x.Id);
            // Cascade here removes a queue's tags when its row in AppJobQueues15 is deleted.
            table.ForeignKey(
                name: "FK_AppJobQueueTags15_AppJobQueues15_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues15",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
