using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

/// <inheritdoc />
public partial class v0 : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal void BuildAppJobsTable2(CreateTableBuilder<OperationBuilderTuple4<
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppJobs11", x => x.Id);
            // Cascade: deleting a row in AppJobQueues11 also deletes every job whose QueueId
            // points to it.
            table.ForeignKey(
                name: "FK_AppJobs11_AppJobQueues11_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues11",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Defines four columns for the queue tables.
        /// </summary>
        internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildAppJobQueueColumns(ColumnsBuilder table)
        {
            // Only the first column gets the identity annotation, so MySQL generates its values on
            // insert. The second bigint is plain and must be supplied by the caller. Both TEXT
            // columns are nullable and use utf8mb4, which can take up to 4 bytes per character.
            return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"));
        }

        internal void BuildAppJobQueueTagsTable2(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppJobQueueTags12", x => x.Id);
            // Cascade: deleting a row in AppJobQueues12 also deletes its tag rows.
            table.ForeignKey(
                name: "FK_AppJobQueueTags12_AppJobQueues12_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues12",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
