using System;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

public partial class v0 : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal void CreateJobsKeys(CreateTableBuilder<OperationBuilderTuple4<
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppJobs8", x => x.Id);
            // Deleting a queue row in AppJobQueues8 also deletes every job that references it.
            // Changing a queue Id is not cascaded to its jobs.
            table.ForeignKey(
                name: "FK_AppJobs8_AppJobQueues8_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues8",
                principalColumn: "Id",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
        }

        internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineJobColumns5(ColumnsBuilder table)
        {
            // Columns in order: auto-increment bigint id, required bigint queue id, and two
            // optional TEXT fields. The TEXT fields use utf8mb4 so four-byte characters can be
            // stored.
            return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"));
        }

        internal void CreateQueueTagsKeys(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            // Keys are added only here, so the Id and QueueId columns must already exist in the
            // builder.
            table.PrimaryKey("PK_AppJobQueueTags9", x => x.Id);
            // Deleting a queue row in AppJobQueues9 also deletes its tags. Because QueueId is
            // non-nullable, every tag must point at an existing queue.
            table.ForeignKey(
                name: "FK_AppJobQueueTags9_AppJobQueues9_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues9",
                principalColumn: "Id",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
        }
    }
}
