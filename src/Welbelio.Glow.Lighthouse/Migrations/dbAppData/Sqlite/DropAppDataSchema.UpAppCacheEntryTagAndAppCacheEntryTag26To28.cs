/*
 * Creates four link tables that pair cache entry ids with cache tag ids, each keyed on both
 * columns together. The tables suffixed 26, 27 and 28 are built the same way, each tied by
 * cascading foreign keys to the entries and tags tables with the same suffix. The unsuffixed table
 * gets the same columns and key but no foreign keys, so its ids are not checked against any other
 * table.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    [DbContext(typeof(dbAppDataSchemaContext_Sqlite))]
    [Migration("20240312115822_v0")]
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_109(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-null 64-bit SQLite INTEGERs, so every row names exactly one
            // entry and one tag.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag26",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows one row per entry-and-tag pair, so inserting the
                    // same pair twice fails. For example, entry 5 tagged with tags 1 and 2 is
                    // stored as rows (5,1) and (5,2).
                    table.PrimaryKey("PK_AppCacheEntryTag26", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade means deleting a row from AppCacheEntries26 also removes its link
                    // rows here. Deleting entry 5 removes both (5,1) and (5,2).
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag26_AppCacheEntries26_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting tag 1 from AppCacheTags26 removes (5,1) but keeps (5,2), so an
                    // entry loses only the tags that were deleted.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag26_AppCacheTags26_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as the 26 table, but the keys point only at AppCacheEntries27 and
            // AppCacheTags27.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag27",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag27", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag27_AppCacheEntries27_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag27_AppCacheTags27_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout again, tied to AppCacheEntries28 and AppCacheTags28.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag28",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag28", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag28_AppCacheEntries28_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag28_AppCacheTags28_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // No foreign keys are declared for this table, so deleting entries or tags elsewhere
            // never removes its rows.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key still rejects duplicate pairs even though neither id is checked
                    // against another table.
                    table.PrimaryKey("PK_AppCacheEntryTag", x => new { x.CacheEntryId, x.CacheTagId });
                });
        }
    }
}
