/*
 * Helpers for the InitialSchema migration that define columns and configure keys for two
 * PostgreSQL tables through the EF Core migration builders. Each table helper receives the
 * CreateTableBuilder whose column object exposes Id and QueueId, so it can only run inside a
 * CreateTable call after the columns are defined. The four-column builder returned by
 * DefineAppJobColumns3 has the same type that CreateAppJobQueueTagsTable8 configures.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <summary>
        /// Configures a table whose column object holds thirty AddColumn builders, making Id the
        /// primary key and QueueId a foreign key.
        /// </summary>
        private static void CreateAppJobsTable8(CreateTableBuilder<OperationBuilderTuple4<
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
        {
            table.PrimaryKey("PK_AppJobs24", x => x.Id);
            // With cascade delete, deleting a row in AppJobQueues24 also deletes every row that
            // references it through QueueId.
            table.ForeignKey(
                name: "FK_AppJobs24_AppJobQueues24_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues24",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Column order is an identity bigint, a required bigint, then two nullable strings of at
        /// most 16384 characters.
        /// </summary>
        private static OperationBuilderQuad2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> DefineAppJobColumns3(ColumnsBuilder table)
        {
            return new OperationBuilderQuad2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
        }

        private static void CreateAppJobQueueTagsTable8(CreateTableBuilder<OperationBuilderQuad2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
        {
            table.PrimaryKey("PK_AppJobQueueTags25", x => x.Id);
            // Rows referencing an AppJobQueues25 row are removed when that row is deleted.
            table.ForeignKey(
                name: "FK_AppJobQueueTags25_AppJobQueues25_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues25",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
