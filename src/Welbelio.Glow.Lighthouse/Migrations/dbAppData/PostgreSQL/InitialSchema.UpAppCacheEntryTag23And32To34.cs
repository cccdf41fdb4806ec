/*
 * Builds four many-to-many link tables for PostgreSQL, one for each of the numbered suffixes 23,
 * 32, 33 and 34, that join a cache entry to a cache tag. Every table has the same shape: two
 * non-null bigint columns forming a composite primary key, each also a foreign key with cascade
 * delete. The referenced AppCacheEntriesNN and AppCacheTagsNN tables must already exist when this
 * step runs, or creating the foreign keys fails.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
    /// <summary>
    /// Runs as one step of the partial InitialSchema migration's Up path, creating the link tables
    /// in suffix order.
    /// </summary>
    private void Up_124(MigrationBuilder migrationBuilder)
    {
        // Both columns are non-nullable, so a link row always names both an entry and a tag that
        // exist in the suffix-23 tables.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag23",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                // The composite key lets a given entry–tag pair appear only once; inserting the
                // same pair again fails. Entry 5 tagged with tags 7 and 9 is stored as rows (5,7)
                // and (5,9).
                table.PrimaryKey("PK_AppCacheEntryTag23", x => new { x.CacheEntryId, x.CacheTagId });
                // Cascade means deleting an entry removes all of its link rows. Deleting entry 5
                // drops both (5,7) and (5,9) but leaves tags 7 and 9 in place.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag23_AppCacheEntries23_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a tag likewise removes only its own links. Deleting tag 7 drops (5,7)
                // while (5,9) and entry 5 remain.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag23_AppCacheTags23_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Same layout for suffix 32, pointing at the suffix-32 entry and tag tables rather than
        // the suffix-23 ones.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag32",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                // CacheEntryId leads the key, so the key's index serves lookups by entry. A lookup
                // by tag alone cannot use it as a leading column.
                table.PrimaryKey("PK_AppCacheEntryTag32", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag32_AppCacheEntries32_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag32_AppCacheTags32_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Suffix 33 repeats the layout. Its foreign keys reference only the suffix-33 principal
        // tables.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag33",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag33", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag33_AppCacheEntries33_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag33_AppCacheTags33_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Suffix 34 is created last and follows the same rules for keys and cascades.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag34",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag34", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag34_AppCacheEntries34_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // As in the other tables, removing a suffix-34 tag clears its links without
                // touching the entries.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag34_AppCacheTags34_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
