#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

/// <inheritdoc />
public partial class v0 : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Adds the primary key on Id and the link from each job row to its queue.
        /// </summary>
        internal void BuildAppJobsTable12(CreateTableBuilder<OperationBuilderTuple4<
            ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
            ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
            ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
        {
            table.PrimaryKey("PK_AppJobs7", x => x.Id);
            // Cascade delete removes a queue's job rows with the queue, so no job is left pointing
            // at a missing queue. Updates to the queue key do not propagate.
            table.ForeignKey(
                name: "FK_AppJobs7_AppJobQueues7_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues7",
                principalColumn: "Id",
                principalSchema: null,
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
        }

        internal OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineAppJobColumns18(ColumnsBuilder table)
        {
            // MySQL fills this in as an auto-increment identity, so inserts leave it unset.
            var id = table.Column<long>(type: "bigint", nullable: false)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
            // Non-nullable, so every row must name a queue.
            var queueId = table.Column<long>(type: "bigint", nullable: false);
            // Both text columns are nullable and use utf8mb4, which stores up to four bytes per
            // character.
            var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4");
            var secondText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4");
            return new OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(id, queueId, firstText, secondText);
        }

        internal void BuildAppJobQueueTagsTable15(CreateTableBuilder<OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
        {
            table.PrimaryKey("PK_AppJobQueueTags8", x => x.Id);
            // Cascade delete removes a queue's tags along with the queue.
            table.ForeignKey(
                name: "FK_AppJobQueueTags8_AppJobQueues8_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues8",
                principalColumn: "Id",
                principalSchema: null,
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
        }
    }
}
