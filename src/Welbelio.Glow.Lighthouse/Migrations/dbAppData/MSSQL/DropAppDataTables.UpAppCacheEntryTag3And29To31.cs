/*
 * Creates four link tables, numbered 29, 3, 30 and 31, each pairing a cache entry id with a cache
 * tag id from the matching numbered AppCacheEntries and AppCacheTags tables. Each link table has a
 * composite primary key and two foreign keys that cascade on delete. Up_129 is private within the
 * partial DropAppDataTables migration, so only another member of that class can run it, and all
 * eight principal tables must already exist by then.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_129(MigrationBuilder migrationBuilder)
        {
            // Tables are created in ordinal string order, which puts 3 after 29; no link table
            // refers to another link table, so this order does not matter to the database.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag29",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets one entry carry many tags and one tag mark many
                    // entries, but rejects a repeated pair; for example, inserting (5, 7) twice
                    // fails on the second insert.
                    table.PrimaryKey("PK_AppCacheEntryTag29", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting a row from AppCacheEntries29 also deletes all its rows here, so no
                    // link outlives its entry; if AppCacheEntries29 is absent when this runs,
                    // creating the table fails.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag29_AppCacheEntries29_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The cascade from the tag side works the same way: deleting a tag removes its
                    // links, while the entries it marked remain.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag29_AppCacheTags29_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table has the same shape as AppCacheEntryTag29 but is tied to the number-3
            // entry and tag tables; each link table's number matches its principal tables' number.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag3",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // As with table 29, each entry and tag pair may appear only once.
                    table.PrimaryKey("PK_AppCacheEntryTag3", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag3_AppCacheEntries3_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // A tag deleted from AppCacheTags3 takes only its own link rows with it.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag3_AppCacheTags3_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table follows the same pattern for the number-30 tables.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag30",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag30", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag30_AppCacheEntries30_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The tag-side cascade here clears links when an AppCacheTags30 row is
                    // deleted.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag30_AppCacheTags30_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This last table follows the same pattern for the number-31 tables.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag31",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag31", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag31_AppCacheEntries31_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // With both keys cascading, removing either an entry or a tag removes the
                    // link, so rows here never point at a missing parent.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag31_AppCacheTags31_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
