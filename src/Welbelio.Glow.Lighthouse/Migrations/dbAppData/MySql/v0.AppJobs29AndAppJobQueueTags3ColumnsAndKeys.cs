#nullable disable

using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using AppJobsColumns = OperationBuilderTuple4<
        ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
        ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
        ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
        ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
        ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
        ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>;
    using AppJobQueueTagsColumns = OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp>;

    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds only the key and the queue link. The columns themselves come from the table's
            /// column builder.
            /// </summary>
            internal void CreateAppJobsTable7(CreateTableBuilder<AppJobsColumns> table)
            {
                table.PrimaryKey("PK_AppJobs29", x => x.Id);
                // Cascade: deleting a row from AppJobQueues29 deletes every job row whose QueueId
                // points to it. That table must already exist when this key is created.
                table.ForeignKey(
                    name: "FK_AppJobs29_AppJobQueues29_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal AppJobQueueTagsColumns BuildQueueColumns2(ColumnsBuilder table)
            {
                // Argument order fixes the tuple slots: first a bigint identity (auto-increment)
                // column, then a required bigint, then two nullable utf8mb4 TEXT columns.
                return new AppJobQueueTagsColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void CreateAppJobQueueTagsTable6(CreateTableBuilder<AppJobQueueTagsColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags3", x => x.Id);
                // Deleting a row in AppJobQueues3 removes its tag rows along with it.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags3_AppJobQueues3_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
