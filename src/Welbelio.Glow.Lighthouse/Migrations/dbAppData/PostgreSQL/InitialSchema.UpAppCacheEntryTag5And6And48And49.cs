/*
 * Builds four PostgreSQL link tables, numbered 48, 49, 5 and 6, each joining a cache entry to a
 * cache tag through a pair of bigint ids. Each table gets the same shape: a composite primary key
 * over both columns and two cascading foreign keys, one to the matching entries table and one to
 * the matching tags table. The four tables do not reference each other, so their creation order
 * among themselves does not matter. The entries and tags tables they point at must already exist
 * when this runs, or the foreign keys cannot be created.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_129(MigrationBuilder migrationBuilder)
        {
            #nullable disable
            // Columns are non-nullable bigint to match the long Id keys they reference, so every
            // link row names both an entry and a tag.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag48",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets a given entry-tag pair appear only once; for example,
                    // tagging entry 7 with tag 3 stores row (7, 3), and inserting (7, 3) again
                    // fails.
                    table.PrimaryKey("PK_AppCacheEntryTag48", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade means deleting entry 7 from AppCacheEntries48 also removes every row
                    // in this table with CacheEntryId 7.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag48_AppCacheEntries48_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting a tag removes all its links here, so no link row can
                    // outlive either side.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag48_AppCacheTags48_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as the 48 table, but bound to the 49 entries and tags tables.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag49",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The key is ordered entry first, so its index serves lookups by entry id but
                    // not lookups by tag id alone.
                    table.PrimaryKey("PK_AppCacheEntryTag49", x => new { x.CacheEntryId, x.CacheTagId });
                    // A link row in this table can only point at an entry in AppCacheEntries49,
                    // not at entries with other numbers.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag49_AppCacheEntries49_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The tag side must also come from the same-numbered tags table,
                    // AppCacheTags49.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag49_AppCacheTags49_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Repeats the pattern for the 5 tables.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag5",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Same entry-tag uniqueness as the other link tables.
                    table.PrimaryKey("PK_AppCacheEntryTag5", x => new { x.CacheEntryId, x.CacheTagId });
                    // Removing an entry clears its tag links here.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag5_AppCacheEntries5_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Removing a tag clears its entry links here.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag5_AppCacheTags5_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Repeats the pattern for the 6 tables.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag6",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Same composite key on the entry and tag pair.
                    table.PrimaryKey("PK_AppCacheEntryTag6", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascades from AppCacheEntries6 deletions.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag6_AppCacheEntries6_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascades from AppCacheTags6 deletions.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag6_AppCacheTags6_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
            #nullable restore
        }
    }
}
