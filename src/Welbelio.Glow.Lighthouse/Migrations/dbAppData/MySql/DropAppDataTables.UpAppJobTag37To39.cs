/*
 * Adds three identical job-to-tag link tables, one each for the numbered sets 37, 38 and 39, as a
 * private step of a partial migration class. Each table holds only two int columns, JobId and
 * TagId, whose pair is the primary key. Each column is a cascading foreign key into that set's job
 * and queue-tag tables, so those principal tables must exist when this runs. The utf8mb4 charset
 * and binary collation only set table defaults here, since no column holds text.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Pomelo.EntityFrameworkCore.MySql.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_5(MigrationBuilder migrationBuilder)
        {
            // Set 37: the composite key allows each job-tag pair once, while a job may hold many
            // tags and a tag many jobs.
            migrationBuilder.CreateTable(
                name: "AppJobTag37",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // With JobId first, the key's leftmost prefix serves lookups of all tags for
                    // one job.
                    table.PrimaryKey("PK_AppJobTag37", x => new { x.JobId, x.TagId });
                    // Deleting a tag from AppJobQueueTags37 deletes its link rows here.
                    table.ForeignKey(
                        name: "FK_AppJobTag37_AppJobQueueTags37_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs37 deletes its links too, so no link row outlives
                    // either side.
                    table.ForeignKey(
                        name: "FK_AppJobTag37_AppJobs37_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                },
                collation: "utf8mb4_bin")
                .Annotation("MySql:CharSet", "utf8mb4");

            // Set 38 mirrors set 37, but its keys point only at the 38 tables, so a link here
            // cannot name a set 37 job or tag.
            migrationBuilder.CreateTable(
                name: "AppJobTag38",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag38", x => new { x.JobId, x.TagId });
                    // Cascades from AppJobQueueTags38, as in set 37.
                    table.ForeignKey(
                        name: "FK_AppJobTag38_AppJobQueueTags38_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags38",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag38_AppJobs38_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs38",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                },
                collation: "utf8mb4_bin")
                .Annotation("MySql:CharSet", "utf8mb4");

            // Set 39 follows the same pattern and points only at the 39 tables.
            migrationBuilder.CreateTable(
                name: "AppJobTag39",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag39", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag39_AppJobQueueTags39_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascades from AppJobs39, so removing a job clears its set 39 links.
                    table.ForeignKey(
                        name: "FK_AppJobTag39_AppJobs39_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                },
                collation: "utf8mb4_bin")
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
