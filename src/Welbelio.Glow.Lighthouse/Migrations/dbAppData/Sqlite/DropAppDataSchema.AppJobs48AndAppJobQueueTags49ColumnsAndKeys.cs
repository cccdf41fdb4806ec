/*
 * Helpers for this SQLite migration that define columns and keys for two tables: one supplies a
 * four-column set, and the others add a primary key on Id and a cascading foreign key on QueueId.
 * The table helpers take the CreateTableBuilder that a CreateTable call passes to its constraints
 * callback, so they run after the columns are declared.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <summary>
        /// Keys for the AppJobs48 table, whose column set has thirty ColumnBuilder slots, including
        /// Id and QueueId.
        /// </summary>
        private static void CreateAppJobsTable14(
            CreateTableBuilder<OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppJobs48", x => x.Id);
            // Deleting a row in AppJobQueues48 also deletes every AppJobs48 row whose QueueId
            // points to it.
            table.ForeignKey(
                name: "FK_AppJobs48_AppJobQueues48_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues48",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Returns four column builders in the order given to the constructor.
        /// </summary>
        private static OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildAppJobColumns4(ColumnsBuilder table)
        {
            // The SQLite autoincrement annotation keeps deleted key values from being reused. The
            // last two columns are optional text of up to 16384 characters.
            return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
        }

        /// <summary>
        /// Same key pattern as the AppJobs48 helper, for AppJobQueueTags49 and its four-column set.
        /// </summary>
        private static void CreateAppJobQueueTagsTable14(
            CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppJobQueueTags49", x => x.Id);
            // Tags are removed along with their AppJobQueues49 row.
            table.ForeignKey(
                name: "FK_AppJobQueueTags49_AppJobQueues49_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues49",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
