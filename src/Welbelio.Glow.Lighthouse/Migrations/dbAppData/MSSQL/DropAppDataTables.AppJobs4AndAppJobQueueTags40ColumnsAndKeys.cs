/*
 * Supplies schema pieces for an Entity Framework Core migration that creates SQL Server tables.
 * One helper declares four column builders and two others attach a primary key and a cascading
 * foreign key to a table being created. The value DefineAppJobColumns16 returns has the same
 * generic type that BuildAppJobQueueTagsTable11 takes as its column set. The key lambdas pick
 * properties named Id and QueueId from that column set.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds the key and the foreign key to the AppJobs4 table; its column set is a
            /// thirty-slot builder type.
            /// </summary>
            internal void BuildAppJobsTable11(CreateTableBuilder<OperationBuilderTuple4<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobs4", x => x.Id);
                // With Cascade, SQL Server deletes the dependent rows when their referenced row in
                // AppJobQueues4 is deleted.
                table.ForeignKey(
                    name: "FK_AppJobs4_AppJobQueues4_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the four columns in a fixed order: an identity key, a required bigint, and
            /// two optional strings.
            /// </summary>
            internal OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineAppJobColumns16(ColumnsBuilder table)
            {
                return new OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void BuildAppJobQueueTagsTable11(CreateTableBuilder<OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags40", x => x.Id);
                // This key references AppJobQueues40, and deleting a queue row there deletes its
                // tag rows.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags40_AppJobQueues40_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
