using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Sets the jobs table's primary key and its link to the queue table.
            /// </summary>
            internal void AddAppJobsTable(CreateTableBuilder<OperationBuilderTuple4<
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppJobs43", x => x.Id);
                // Cascade means deleting a queue row also deletes its jobs. AppJobQueues43 must
                // already exist when this table is created.
                table.ForeignKey(
                    name: "FK_AppJobs43_AppJobQueues43_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues43",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The columns are positional: first an auto-numbered identity bigint, then a required
            /// bigint, then two optional utf8mb4 text fields capped at 16384 characters.
            /// </summary>
            internal OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineAppJobColumns12(ColumnsBuilder table)
            {
                return new OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void AddQueueTagsTable(CreateTableBuilder<OperationBuilderQuad2<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags44", x => x.Id);
                // Deleting a row in AppJobQueues44 removes its tags too. That table has to exist
                // first.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags44_AppJobQueues44_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
