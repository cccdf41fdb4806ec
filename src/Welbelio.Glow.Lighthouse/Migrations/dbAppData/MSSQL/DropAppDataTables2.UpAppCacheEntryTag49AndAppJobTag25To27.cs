/*
 * Builds four SQL Server link tables, each pairing two non-null uniqueidentifier columns that
 * point at two other tables: one links cache entries to cache tags, and three link jobs to queue
 * tags for the 25, 26 and 27 table sets. Each table's primary key is its column pair, so a given
 * link is stored once. Both foreign keys cascade, so deleting either side removes its link rows.
 * The referenced tables and their Id columns must exist before Up_8 runs, or SQL Server rejects
 * the foreign keys.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        /// <inheritdoc />
        private void Up_8(MigrationBuilder migrationBuilder)
        {
            // Neither column allows null, so every row names both an entry and a tag; an entry
            // with three tags takes three rows here.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag49",
                columns: table => new
                {
                    CacheTagId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CacheEntryId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // The key lists CacheEntryId before CacheTagId, the reverse of the column
                    // order above, so the key's index is ordered by entry first and a lookup of
                    // all tags for one entry can use its leading column.
                    table.PrimaryKey("PK_AppCacheEntryTag49", x => new { x.CacheEntryId, x.CacheTagId });
                    // With cascade, deleting a row from AppCacheEntries49 also deletes all of its
                    // link rows here, with no separate delete needed.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag49_AppCacheEntries49_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag in AppCacheTags49 removes every link to it, for example five
                    // rows for a tag on five entries, while the entries themselves stay.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag49_AppCacheTags49_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // JobId leads this key, so one job's tags sit together in its index; inserting the
            // same job and tag pair twice fails on the primary key.
            migrationBuilder.CreateTable(
                name: "AppJobTag25",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag25", x => new { x.JobId, x.TagId });
                    // Each job link table references only the queue tag and job tables with its
                    // own suffix, so a row in AppJobTag25 cannot point at AppJobs26.
                    table.ForeignKey(
                        name: "FK_AppJobTag25_AppJobQueueTags25_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag25_AppJobs25_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Built the same way as AppJobTag25 apart from the suffix 26 in every table and
            // constraint name.
            migrationBuilder.CreateTable(
                name: "AppJobTag26",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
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

            // Built the same way again, for suffix 27.
            migrationBuilder.CreateTable(
                name: "AppJobTag27",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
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
                    // Deleting a job in AppJobs27 removes its tag links here but leaves the tags
                    // in AppJobQueueTags27 in place.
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
