/*
 * Defines the PostgreSQL key constraints for the AppJobs18 and AppJobQueueTags19 tables and the
 * column set used by one of them, as part of the initial schema migration. The constraint methods
 * receive a create-table builder and name columns through lambdas over its column object.
 * AddJobColumns produces a four-column object of the same shape that CreateAppJobQueueTagsTable5
 * accepts.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The column object holds thirty column builders. Only its Id and QueueId members are
            /// referenced here.
            /// </summary>
            internal void CreateAppJobsTable5(CreateTableBuilder<OperationBuilderTuple4<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobs18", x => x.Id);
                // Cascade delete means removing a row from AppJobQueues18 also removes every
                // AppJobs18 row whose QueueId matches it.
                table.ForeignKey(
                    name: "FK_AppJobs18_AppJobQueues18_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns the column builders in a fixed order: an identity bigint, a plain non-null
            /// bigint, then two nullable text columns capped at 16384 characters.
            /// </summary>
            internal OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> AddJobColumns(ColumnsBuilder table)
            {
                // IdentityByDefaultColumn lets PostgreSQL generate the first column's value unless
                // an insert supplies one explicitly.
                return new OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateAppJobQueueTagsTable5(CreateTableBuilder<OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags19", x => x.Id);
                // This key references AppJobQueues19 rather than AppJobQueues18, with the same
                // cascade-on-delete behaviour.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags19_AppJobQueues19_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues19",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
