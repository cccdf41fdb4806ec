/*
 * Creates three link tables, for the sets numbered 39, 4 and 40, each pairing cache entry rows
 * with cache tag rows of the same set. Each table holds only the two ids, keyed on the pair, with
 * one cascading foreign key to that set's entries table and one to its tags table. The six
 * referenced entry and tag tables must already exist when Up_126 runs, since the foreign keys
 * point at them. None of the three tables references another, so their order here can change
 * freely.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_126(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-null, so every link row names exactly one entry and one tag.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag39",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows each entry and tag pair once, and inserting the
                    // same pair again fails. Entry 7 tagged with 3 and 5 is stored as rows (7,3)
                    // and (7,5).
                    table.PrimaryKey("PK_AppCacheEntryTag39", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting an entry removes all its link rows: deleting entry 7 drops both
                    // (7,3) and (7,5).
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag39_AppCacheEntries39_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag removes only that tag's links: deleting tag 5 drops (7,5) and
                    // keeps (7,3).
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag39_AppCacheTags39_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 4 repeats the layout of set 39, with keys pointing only at AppCacheEntries4 and
            // AppCacheTags4.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag4",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // An entry and tag pair appears at most once in set 4.
                    table.PrimaryKey("PK_AppCacheEntryTag4", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag4_AppCacheEntries4_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag4_AppCacheTags4_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 40 links only rows of AppCacheEntries40 and AppCacheTags40, so ids from sets 4
            // or 39 cannot be paired here.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag40",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag40", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag40_AppCacheEntries40_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries40",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // As in the other sets, removing a tag of set 40 removes its link rows but
                    // leaves the entries themselves.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag40_AppCacheTags40_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags40",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
