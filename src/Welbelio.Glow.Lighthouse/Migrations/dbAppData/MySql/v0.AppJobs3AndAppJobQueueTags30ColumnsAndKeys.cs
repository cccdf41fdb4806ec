using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using AppJobColumns = OperationBuilderTuple4<
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;
    using AppJobQueueTagColumns = OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Only the key and the foreign key are set here, on columns the table builder already
            /// holds.
            /// </summary>
            internal static void BuildAppJobs3Table(CreateTableBuilder<AppJobColumns> table)
            {

                table.PrimaryKey("PK_AppJobs3", x => x.Id);
                // Deleting a row in AppJobQueues3 also deletes every job row whose QueueId points
                // to it. AppJobQueues3 has to exist before this constraint is created.
                table.ForeignKey(
                    name: "FK_AppJobs3_AppJobQueues3_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues3",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }

            internal static AppJobQueueTagColumns BuildAppJobColumns2(ColumnsBuilder table)
            {
                // Arguments are positional: the tuple hands these builders to its members by
                // order, so reordering them can change which column Id and QueueId select. The
                // first is a MySQL auto-increment identity, so inserts leave it for the database
                // to fill.
                return new AppJobQueueTagColumns(
                table.Column<long>(type: "bigint", nullable: false).Annotation("MySql:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.MySqlValueGenerationStrategy.IdentityColumn),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal static void BuildAppJobQueueTags30Table(CreateTableBuilder<AppJobQueueTagColumns> table)
            {

                table.PrimaryKey("PK_AppJobQueueTags30", x => x.Id);
                // Deleting a row in AppJobQueues30 also deletes its tag rows. AppJobQueues30 has
                // to exist before this constraint is created.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags30_AppJobQueues30_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues30",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }
        }
    }
}
