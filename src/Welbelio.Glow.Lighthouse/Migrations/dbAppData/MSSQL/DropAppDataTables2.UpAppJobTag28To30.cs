/*
 * Creates the tag join tables for job sets 28, 29 and 30 on SQL Server, each linking a job to a
 * queue tag. Up_9 builds the three tables one after another with the same shape: two non-null
 * bigint columns, a composite primary key over both, and cascading foreign keys to the matching
 * numbered jobs and queue tags tables. The referenced tables must already exist with an Id column
 * before this method runs, or creating the foreign keys fails.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        /// <inheritdoc />
        private void Up_9(MigrationBuilder migrationBuilder)
        {
            // Each row pairs one job with one tag, and both columns are non-null, so a link row
            // always has both ends.
            migrationBuilder.CreateTable(
                name: "AppJobTag28",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each job-tag pair unique, so inserting the same tag
                    // twice for one job fails with a key violation.
                    table.PrimaryKey("PK_AppJobTag28", x => new { x.JobId, x.TagId });
                    // Cascade delete means removing a queue tag also removes every link row that
                    // points to it.
                    table.ForeignKey(
                        name: "FK_AppJobTag28_AppJobQueueTags28_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting a job removes its tag links, so with both constraints the
                    // table cannot hold rows whose job or tag is gone.
                    table.ForeignKey(
                        name: "FK_AppJobTag28_AppJobs28_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as set 28, but the keys point at the set 29 jobs and queue tags tables.
            migrationBuilder.CreateTable(
                name: "AppJobTag29",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag29", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag29_AppJobQueueTags29_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag29_AppJobs29_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 30 follows the same pattern, so an edit to the columns or keys of one table
            // should be repeated in the other two.
            migrationBuilder.CreateTable(
                name: "AppJobTag30",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag30", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag30_AppJobQueueTags30_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag30_AppJobs30_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
