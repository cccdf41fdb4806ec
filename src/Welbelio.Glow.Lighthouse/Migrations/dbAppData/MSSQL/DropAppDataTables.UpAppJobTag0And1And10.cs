/*
 * Creates three job-to-tag link tables with the same layout, suffixed 0, 1 and 10. Each table
 * pairs a job GUID with a tag id and an optional Position string. Each table is tied by cascading
 * foreign keys to the jobs and queue-tag tables with the same suffix. Because of those keys, the
 * AppJobs and AppJobQueueTags tables for each suffix must already exist when Up_134 runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_134(MigrationBuilder migrationBuilder)
        {
            // JobId and TagId are both non-nullable, so every link row must name a job and a tag.
            // Only Position can be left null.
            migrationBuilder.CreateTable(
                name: "AppJobTag0",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Position = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows at most one row per job and tag pair. A second
                    // insert of the same pair, for example job G with tag 5, is rejected even if
                    // its Position differs.
                    table.PrimaryKey("PK_AppJobTag0", x => new { x.JobId, x.TagId });
                    // Deleting a tag from AppJobQueueTags0 removes every AppJobTag0 row that holds
                    // that TagId. This means the tag can be deleted without first clearing its
                    // links by hand.
                    table.ForeignKey(
                        name: "FK_AppJobTag0_AppJobQueueTags0_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting job G from AppJobs0 removes all AppJobTag0 rows with JobId G. Rows
                    // in AppJobTag1 and AppJobTag10 are not touched, because their keys point only
                    // at their own suffixed tables.
                    table.ForeignKey(
                        name: "FK_AppJobTag0_AppJobs0_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as AppJobTag0, but its keys point at AppJobQueueTags1 and AppJobs1. Links
            // never cross from one suffix to another.
            migrationBuilder.CreateTable(
                name: "AppJobTag1",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Position = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag1", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag1_AppJobQueueTags1_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag1_AppJobs1_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape again, for suffix 10, with its keys pointing at AppJobQueueTags10 and
            // AppJobs10.
            migrationBuilder.CreateTable(
                name: "AppJobTag10",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Position = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag10", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag10_AppJobQueueTags10_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag10_AppJobs10_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
