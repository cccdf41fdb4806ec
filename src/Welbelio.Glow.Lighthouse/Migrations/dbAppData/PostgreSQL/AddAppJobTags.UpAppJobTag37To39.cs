/*
 * Adds three PostgreSQL join tables, AppJobTag37, AppJobTag38 and AppJobTag39, that link jobs to
 * tags many-to-many. Each table is built the same way: a uuid JobId and an integer TagId form a
 * composite key, and each column references the Id of the matching AppJobs and AppJobQueueTags
 * table with the same suffix. Up only creates the tables, so the referenced tables must already
 * exist when this migration runs, or the foreign keys cannot be added.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class AddAppJobTags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Neither column is nullable, so every row must name both a job and a tag.
            migrationBuilder.CreateTable(
                name: "AppJobTag37",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets a job carry a given tag only once; inserting the same
                    // pair twice fails.
                    table.PrimaryKey("PK_AppJobTag37", x => new { x.JobId, x.TagId });
                    // With cascade delete, removing a tag row from AppJobQueueTags37 also removes
                    // every link to that tag, so no link is left pointing at a missing tag.
                    table.ForeignKey(
                        name: "FK_AppJobTag37_AppJobQueueTags37_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs37 likewise removes all of its tag links.
                    table.ForeignKey(
                        name: "FK_AppJobTag37_AppJobs37_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Table 38 repeats the table 37 layout but points only at the suffix-38 tables; a link
            // cannot cross between suffixes.
            migrationBuilder.CreateTable(
                name: "AppJobTag38",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag38", x => new { x.JobId, x.TagId });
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
                });

            // Table 39 follows the same pattern against the suffix-39 tables.
            migrationBuilder.CreateTable(
                name: "AppJobTag39",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<int>(type: "integer", nullable: false)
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
                    table.ForeignKey(
                        name: "FK_AppJobTag39_AppJobs39_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
