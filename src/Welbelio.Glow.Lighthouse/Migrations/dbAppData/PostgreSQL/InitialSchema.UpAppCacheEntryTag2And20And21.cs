/*
 * Creates three join tables that link cache entries to cache tags, one for each numbered pair of
 * entry and tag tables (2, 20 and 21), as part of the PostgreSQL initial schema. Each table has
 * two bigint columns that together form its key, and each column is a cascading foreign key to the
 * entry or tag table with the same suffix. Up_120 is private, so it runs only when other Up code
 * of this partial class calls it, and that must happen after the referenced entry and tag tables
 * exist.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_120(MigrationBuilder migrationBuilder)
        {
            // Neither column allows nulls, so every row is a complete link between one entry and
            // one tag.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag2",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key means an entry can carry a given tag at most once, and the
                    // database rejects a duplicate pair.
                    table.PrimaryKey("PK_AppCacheEntryTag2", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting a row in AppCacheEntries2 also deletes its tag links here, so no
                    // link is left pointing at a missing entry.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag2_AppCacheEntries2_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag removes only its links; the entries it was attached to stay.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag2_AppCacheTags2_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as AppCacheEntryTag2, but both keys point at the tables with suffix 20,
            // so links never cross between numbered sets.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag20",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag20", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag20_AppCacheEntries20_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries20",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag20_AppCacheTags20_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags20",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Third copy, for the tables with suffix 21, with the same key and the same cascade
            // rules.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag21",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag21", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag21_AppCacheEntries21_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries21",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag21_AppCacheTags21_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags21",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
