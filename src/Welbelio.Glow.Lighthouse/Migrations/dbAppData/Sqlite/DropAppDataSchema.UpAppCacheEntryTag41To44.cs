/*
 * Builds four SQLite join tables, AppCacheEntryTag41 through AppCacheEntryTag44, that link cache
 * entries to cache tags in a many-to-many relation. Each table pairs with its own AppCacheEntries
 * and AppCacheTags tables of the same number. All four share one layout: two non-nullable INTEGER
 * key columns, a composite primary key and two cascading foreign keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

/// <inheritdoc />
public partial class DropAppDataSchema : Migration
{
    #region Cache Tables

    /// <summary>
    /// Creates the tables in the order 41, 42, 43, 44 and returns nothing. The referenced
    /// AppCacheEntries4N and AppCacheTags4N tables must have an Id column to match these foreign
    /// keys.
    /// </summary>
    private void BuildCacheEntryTables(MigrationBuilder migrationBuilder)
    {
        // The long columns are created as not null, so a link row always names both an entry and a
        // tag.
        migrationBuilder.CreateTable(
            "AppCacheEntryTag41",
            table => new
            {
                CacheEntryId = table.Column<long>("INTEGER"),
                CacheTagId = table.Column<long>("INTEGER")
            },
            constraints: table =>
            {
                // The composite key lets one entry carry many tags and one tag mark many entries,
                // but it rejects a second copy of a pair such as (7, 3).
                table.PrimaryKey("PK_AppCacheEntryTag41", x => new { x.CacheEntryId, x.CacheTagId });
                // Deleting entry 7 from AppCacheEntries41 removes every row here with CacheEntryId
                // 7, while the tags themselves stay.
                table.ForeignKey(
                    "FK_AppCacheEntryTag41_AppCacheEntries41_CacheEntryId",
                    x => x.CacheEntryId,
                    "AppCacheEntries41",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a tag removes only its links, so no link row is left pointing at a
                // missing tag.
                table.ForeignKey(
                    "FK_AppCacheEntryTag41_AppCacheTags41_CacheTagId",
                    x => x.CacheTagId,
                    "AppCacheTags41",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Same layout as table 41, bound to the 42 entry and tag tables.
        migrationBuilder.CreateTable(
            "AppCacheEntryTag42",
            table => new
            {
                CacheEntryId = table.Column<long>("INTEGER"),
                CacheTagId = table.Column<long>("INTEGER")
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag42", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    "FK_AppCacheEntryTag42_AppCacheEntries42_CacheEntryId",
                    x => x.CacheEntryId,
                    "AppCacheEntries42",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    "FK_AppCacheEntryTag42_AppCacheTags42_CacheTagId",
                    x => x.CacheTagId,
                    "AppCacheTags42",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Same layout again, bound to the 43 tables.
        migrationBuilder.CreateTable(
            "AppCacheEntryTag43",
            table => new
            {
                CacheEntryId = table.Column<long>("INTEGER"),
                CacheTagId = table.Column<long>("INTEGER")
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag43", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    "FK_AppCacheEntryTag43_AppCacheEntries43_CacheEntryId",
                    x => x.CacheEntryId,
                    "AppCacheEntries43",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    "FK_AppCacheEntryTag43_AppCacheTags43_CacheTagId",
                    x => x.CacheTagId,
                    "AppCacheTags43",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Last of the four tables, bound to the 44 entry and tag tables.
        migrationBuilder.CreateTable(
            "AppCacheEntryTag44",
            table => new
            {
                CacheEntryId = table.Column<long>("INTEGER"),
                CacheTagId = table.Column<long>("INTEGER")
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag44", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    "FK_AppCacheEntryTag44_AppCacheEntries44_CacheEntryId",
                    x => x.CacheEntryId,
                    "AppCacheEntries44",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
                // As in the other three tables, both foreign keys cascade, so removing either side
                // of a link removes the link row.
                table.ForeignKey(
                    "FK_AppCacheEntryTag44_AppCacheTags44_CacheTagId",
                    x => x.CacheTagId,
                    "AppCacheTags44",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }

    #endregion
}
