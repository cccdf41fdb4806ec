/*
 * Creates four link tables, each pairing rows of two existing tables through two non-null bigint
 * columns: cache entries with cache tags for suffix 49, and jobs with job-queue tags for suffixes
 * 25 to 27. Every table uses both columns as a composite primary key and has a cascading foreign
 * key on each column. The referenced tables and their Id columns must already exist when this
 * runs, or the foreign key statements fail.
 */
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
            // Each row links one cache entry to one cache tag and carries no other data, so the
            // table only records membership.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag49",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Because the key spans both columns, a given entry and tag pair can be stored
                    // once; a second insert of the same pair is rejected. CacheEntryId comes first
                    // in the key, so the key's index serves lookups by entry.
                    table.PrimaryKey("PK_AppCacheEntryTag49", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting a cache entry deletes its link rows here, while the tags themselves
                    // remain.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag49_AppCacheEntries49_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag likewise removes every link row that points at it, leaving
                    // the entries in place.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag49_AppCacheTags49_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The suffix is matched on both sides: rows in AppJobTag25 can only reference ids that
            // exist in AppJobs25 and AppJobQueueTags25.
            migrationBuilder.CreateTable(
                name: "AppJobTag25",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // JobId leads the key, so one job cannot carry the same tag twice, and the
                    // key's index serves lookups by job.
                    table.PrimaryKey("PK_AppJobTag25", x => new { x.JobId, x.TagId });
                    // Removing a queue tag clears its link rows for every job.
                    table.ForeignKey(
                        name: "FK_AppJobTag25_AppJobQueueTags25_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Removing a job clears all its tag links.
                    table.ForeignKey(
                        name: "FK_AppJobTag25_AppJobs25_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as AppJobTag25, bound to the suffix 26 tables.
            migrationBuilder.CreateTable(
                name: "AppJobTag26",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag26", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag26_AppJobQueueTags26_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag26_AppJobs26_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape again, bound to the suffix 27 tables.
            migrationBuilder.CreateTable(
                name: "AppJobTag27",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag27", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag27_AppJobQueueTags27_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // As in the other tables, a cascade from either side means no link row can
                    // outlive the job or tag it names.
                    table.ForeignKey(
                        name: "FK_AppJobTag27_AppJobs27_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
