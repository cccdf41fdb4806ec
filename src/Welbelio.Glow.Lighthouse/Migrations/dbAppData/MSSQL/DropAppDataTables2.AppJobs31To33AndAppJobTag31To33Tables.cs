/*
 * Adds per-job tag links to the three numbered job tables, 31 to 33, on SQL Server, and removes
 * them again. Up_10 gives each AppJobsNN a nullable WorkerTagNNId column that points at
 * AppJobQueueTagsNN. It also creates an AppJobTagNN join table that links jobs to tags
 * many-to-many. Down_10 undoes the same objects in reverse dependency order. Each method only
 * changes the schema through the MigrationBuilder it is given.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        /// <inheritdoc />
        private void Up_10(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing job rows get NULL and need no default value.
            // NULL values are also skipped by the foreign key added later, so those rows pass the
            // check.
            migrationBuilder.AddColumn<int>(
                name: "WorkerTag32Id",
                table: "AppJobs32",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "WorkerTag33Id",
                table: "AppJobs33",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "WorkerTag31Id",
                table: "AppJobs31",
                type: "int",
                nullable: true);

            // Each join row pairs one job with one tag. Neither column allows NULL, so every link
            // must name both sides.
            migrationBuilder.CreateTable(
                name: "AppJobTag31",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key blocks duplicate pairs. For example, job 5 tagged with
                    // tags 2 and 7 is stored as rows (5,2) and (5,7), and inserting (5,2) a second
                    // time fails.
                    table.PrimaryKey("PK_AppJobTag31", x => new { x.JobId, x.TagId });
                    // With cascade, deleting a tag removes its link rows instead of being blocked
                    // by them. The JobId key below does the same when a job is deleted.
                    table.ForeignKey(
                        name: "FK_AppJobTag31_AppJobQueueTags31_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag31_AppJobs31_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag32",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag32", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag32_AppJobQueueTags32_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag32_AppJobs32_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag33",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag33", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag33_AppJobQueueTags33_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag33_AppJobs33_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // An index on the new WorkerTag column supports joins and lookups from a tag to the
            // jobs that reference it.
            migrationBuilder.CreateIndex(
                name: "IX_AppJobs32_WorkerTag32Id",
                table: "AppJobs32",
                column: "WorkerTag32Id");

            migrationBuilder.CreateIndex(
                name: "IX_AppJobs33_WorkerTag33Id",
                table: "AppJobs33",
                column: "WorkerTag33Id");

            migrationBuilder.CreateIndex(
                name: "IX_AppJobs31_WorkerTag31Id",
                table: "AppJobs31",
                column: "WorkerTag31Id");

            // The primary key is ordered by JobId first, so it cannot serve searches or cascade
            // deletes by TagId alone. This separate index covers that case.
            migrationBuilder.CreateIndex(
                name: "IX_AppJobTag31_TagId",
                table: "AppJobTag31",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_AppJobTag32_TagId",
                table: "AppJobTag32",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_AppJobTag33_TagId",
                table: "AppJobTag33",
                column: "TagId");

            // These keys come after their columns, since a constraint needs its column to exist.
            // No onDelete is given, so the default NoAction applies, and deleting a tag that a
            // job's WorkerTag column still references is rejected.
            migrationBuilder.AddForeignKey(
                name: "FK_AppJobs31_AppJobQueueTags31_WorkerTag31Id",
                table: "AppJobs31",
                column: "WorkerTag31Id",
                principalTable: "AppJobQueueTags31",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_AppJobs32_AppJobQueueTags32_WorkerTag32Id",
                table: "AppJobs32",
                column: "WorkerTag32Id",
                principalTable: "AppJobQueueTags32",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_AppJobs33_AppJobQueueTags33_WorkerTag33Id",
                table: "AppJobs33",
                column: "WorkerTag33Id",
                principalTable: "AppJobQueueTags33",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        private void Down_10(MigrationBuilder migrationBuilder)
        {
            // The constraints are dropped first, because SQL Server will not drop a column that a
            // foreign key still uses.
            migrationBuilder.DropForeignKey(
                name: "FK_AppJobs31_AppJobQueueTags31_WorkerTag31Id",
                table: "AppJobs31");

            migrationBuilder.DropForeignKey(
                name: "FK_AppJobs32_AppJobQueueTags32_WorkerTag32Id",
                table: "AppJobs32");

            migrationBuilder.DropForeignKey(
                name: "FK_AppJobs33_AppJobQueueTags33_WorkerTag33Id",
                table: "AppJobs33");

            // Dropping a join table also removes its own keys and TagId index, so these need no
            // separate drop calls.
            migrationBuilder.DropTable(
                name: "AppJobTag31");

            migrationBuilder.DropTable(
                name: "AppJobTag32");

            migrationBuilder.DropTable(
                name: "AppJobTag33");

            // Each index is dropped before its column, because SQL Server refuses to drop a column
            // that an index depends on.
            migrationBuilder.DropIndex(
                name: "IX_AppJobs32_WorkerTag32Id",
                table: "AppJobs32");

            migrationBuilder.DropIndex(
                name: "IX_AppJobs33_WorkerTag33Id",
                table: "AppJobs33");

            migrationBuilder.DropIndex(
                name: "IX_AppJobs31_WorkerTag31Id",
                table: "AppJobs31");

            // Dropping the column discards any tag references stored in it, so running Up_10 again
            // starts every job with NULL.
            migrationBuilder.DropColumn(
                name: "WorkerTag32Id",
                table: "AppJobs32");

            migrationBuilder.DropColumn(
                name: "WorkerTag33Id",
                table: "AppJobs33");

            migrationBuilder.DropColumn(
                name: "WorkerTag31Id",
                table: "AppJobs31");
        }
    }
}
