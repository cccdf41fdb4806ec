/*
 * Creates three SQLite tables in one migration step: two link tables that join cache entries to
 * cache tags, one for the 9 table set and one for the 0 set, and a job table whose rows belong to
 * a queue. Link rows cascade away with either their entry or their tag, and jobs cascade away with
 * their queue.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_105(MigrationBuilder migrationBuilder)
        {
            // A pure link table: it has no columns beyond the two ids, which together identify a
            // row.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag9",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each entry-tag pair unique: entry 5 may carry tags 7
                    // and 8, but a second (5, 7) row is rejected.
                    table.PrimaryKey("PK_AppCacheEntryTag9", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade means deleting cache entry 5 also deletes every link row whose
                    // CacheEntryId is 5.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag9_AppCacheEntries9_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The same rule applies from the tag side: removing a tag unlinks it from all
                    // entries and leaves the entries themselves untouched.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag9_AppCacheTags9_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The AutoIncrement annotation makes SQLite assign Id values that are not reused, even
            // after the row with the highest Id is deleted.
            migrationBuilder.CreateTable(
                name: "AppJobs9",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("AutoIncrement", true),
                    QueueId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobs9", x => x.Id);
                    // Deleting a queue deletes all of its jobs.
                    table.ForeignKey(
                        name: "FK_AppJobs9_AppJobQueues9_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table has the same shape as AppCacheEntryTag9, but its keys refer only to the 0
            // tables.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag0",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag0", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag0_AppCacheEntries0_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag0_AppCacheTags0_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
