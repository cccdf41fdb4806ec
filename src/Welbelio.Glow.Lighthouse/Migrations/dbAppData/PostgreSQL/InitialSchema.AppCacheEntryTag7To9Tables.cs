/*
 * Part of the InitialSchema migration that adds and removes three PostgreSQL join tables, each
 * linking cache entries to cache tags within one numbered set (7, 8 and 9). Up_130 builds each
 * table with a two-column composite key and two cascading foreign keys, and Down_130 drops the
 * same three tables. Both methods are private, so they run only when called from elsewhere in the
 * partial class. When Up_130 runs, the AppCacheEntries and AppCacheTags tables with the same
 * number must already exist, because the foreign keys reference their Id columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Welbelio.Glow.Lighthouse.AppDataDatabase;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_130(MigrationBuilder migrationBuilder)
        {
            

            // Each row pairs one entry with one tag. Both columns are non-nullable bigint, so a
            // link cannot exist without both ends.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag7",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key on (CacheEntryId, CacheTagId) rejects a repeated pair:
                    // inserting (5, 12) twice fails, while (5, 13) is still allowed.
                    table.PrimaryKey("PK_AppCacheEntryTag7", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade delete removes a cache entry's link rows when that entry is deleted.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag7_AppCacheEntries7_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag likewise removes every link row pointing at it, so no link
                    // outlives either side.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag7_AppCacheTags7_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as table 7, but bound only to set 8's entry and tag tables, so links
            // never cross sets.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag8",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag8", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag8_AppCacheEntries8_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag8_AppCacheTags8_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 9 follows the identical pattern, referencing AppCacheEntries9 and AppCacheTags9.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag9",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag9", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag9_AppCacheEntries9_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag9_AppCacheTags9_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

        }

        /// <inheritdoc />
        private void Down_130(MigrationBuilder migrationBuilder)
        {
            

            // Only the join tables are dropped here; the entry and tag tables they reference
            // remain, and while these foreign keys exist those tables cannot be dropped without
            // first removing the links.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag7");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag8");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag9");
        }
    }
}
