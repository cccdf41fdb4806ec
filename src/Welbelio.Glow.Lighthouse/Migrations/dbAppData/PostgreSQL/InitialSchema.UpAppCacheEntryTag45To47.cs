/*
 * Creates three join tables, AppCacheEntryTag45, 46 and 47, each linking rows of a numbered
 * cache-entry table to rows of the cache-tag table with the same number. The tables share one
 * shape: two non-null bigint columns, a composite primary key over both, and two cascading foreign
 * keys. The principal tables named in each foreign key must already exist when Up_128 runs, or the
 * constraint creation fails.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_128(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag45",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each entry–tag pair appear at most once, so inserting
                    // (5, 9) twice is rejected. CacheEntryId leads the key, so the key's index
                    // serves lookups by entry but not by tag alone.
                    table.PrimaryKey("PK_AppCacheEntryTag45", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade means deleting an entry from AppCacheEntries45 also deletes all of
                    // its tag links, so no link is left pointing at a missing entry.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag45_AppCacheEntries45_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries45",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag from AppCacheTags45 removes only its links; the entries it
                    // was attached to stay.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag45_AppCacheTags45_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags45",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as the 45 table. Every name here, including the table, key and both
            // foreign keys, carries suffix 46, and the principal tables use it too, so links stay
            // within one numbered set.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag46",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag46", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag46_AppCacheEntries46_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascades from AppCacheTags46 in the same way as the 45 tag link.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag46_AppCacheTags46_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Third and last copy of the layout, bound to AppCacheEntries47 and AppCacheTags47.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag47",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag47", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag47_AppCacheEntries47_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries47",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // As with the earlier sets, removing a tag clears its links without touching
                    // the entries.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag47_AppCacheTags47_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags47",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
