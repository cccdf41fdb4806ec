/*
 * Adds, as one step of the partial InitialSchema migration, three tables of identical shape,
 * AppJobTag48 to AppJobTag50, each linking a job to a queue tag and holding an optional text value
 * for that pair. Each table references only the job and queue-tag tables with its own number. So
 * AppJobs48, AppJobQueueTags48 and their 49 and 50 counterparts must already exist when Up_146
 * runs, or creating the foreign keys fails.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_146(MigrationBuilder migrationBuilder)
        {
            // Value may be null and is capped at 16384 characters; PostgreSQL rejects a longer
            // string on insert rather than truncating it.
            migrationBuilder.CreateTable(
                name: "AppJobTag48",
                columns: table => new
                {
                    TagId = table.Column<Guid>(type: "uuid", nullable: false),
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key lets each tag appear at most once per job, and because
                    // JobId comes first, this key's index serves lookups of all tags for one job,
                    // not lookups by TagId alone.
                    table.PrimaryKey("PK_AppJobTag48", x => new { x.JobId, x.TagId });
                    // Cascade means deleting a queue tag also deletes every row that attaches it
                    // to a job, so no tag row outlives its tag.
                    table.ForeignKey(
                        name: "FK_AppJobTag48_AppJobQueueTags48_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job likewise removes its tag rows; for example, deleting job 7
                    // from AppJobs48 removes every AppJobTag48 row with JobId 7 but leaves
                    // AppJobTag49 untouched.
                    table.ForeignKey(
                        name: "FK_AppJobTag48_AppJobs48_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as AppJobTag48, bound only to the tables numbered 49.
            migrationBuilder.CreateTable(
                name: "AppJobTag49",
                columns: table => new
                {
                    TagId = table.Column<Guid>(type: "uuid", nullable: false),
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // As in table 48, a tag can be attached at most once per job.
                    table.PrimaryKey("PK_AppJobTag49", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag49_AppJobQueueTags49_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag49_AppJobs49_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout again, bound to the tables numbered 50, so a job in AppJobs50 can only
            // carry tags from AppJobQueueTags50.
            migrationBuilder.CreateTable(
                name: "AppJobTag50",
                columns: table => new
                {
                    TagId = table.Column<Guid>(type: "uuid", nullable: false),
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag50", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag50_AppJobQueueTags50_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags50",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an AppJobs50 row removes its AppJobTag50 rows.
                    table.ForeignKey(
                        name: "FK_AppJobTag50_AppJobs50_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs50",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
