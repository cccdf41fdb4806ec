/*
 * Builds four many-to-many link tables in SQLite, one for each of the numbered sets 1, 10, 11 and
 * 12, and each pairs a cache entry with a cache tag. Every table has the same two INTEGER columns,
 * a composite primary key over both, and two cascading foreign keys, one to the matching entries
 * table and one to the matching tags table. The method is private, so it runs only when another
 * member of this partial migration class calls it, and the four tables are created in the order
 * written.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

public partial class DropAppDataSchema : Migration
{
    /// <inheritdoc />
    private void Up_106(MigrationBuilder migrationBuilder)
    {
        // The suffix 1 ties this table to AppCacheEntries1 and AppCacheTags1. Both columns are
        // non-null longs stored as SQLite INTEGER.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag1",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
            },
            constraints: table =>
            {
                // The pair is the whole key, so an entry can carry many tags and a tag can have
                // many entries, but a given pair appears only once. For example, (5, 3) and (5, 4)
                // can exist together, but a second (5, 3) is rejected.
                table.PrimaryKey("PK_AppCacheEntryTag1", x => new { x.CacheEntryId, x.CacheTagId });
                // Cascade means deleting entry Id 5 from AppCacheEntries1 also removes every link
                // row whose CacheEntryId is 5, while the tags themselves stay in place.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag1_AppCacheEntries1_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a tag likewise removes its link rows, so no link row outlives either
                // the entry or the tag it joins.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag1_AppCacheTags1_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // This table has the same shape as the first one but is bound to set 10. The key and
        // constraint names carry the suffix, so they stay distinct across sets.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag10",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag10", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag10_AppCacheEntries10_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries10",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag10_AppCacheTags10_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags10",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Set 11 uses the identical layout, with its own entries and tags tables as principals.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag11",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag11", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag11_AppCacheEntries11_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries11",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag11_AppCacheTags11_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags11",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Set 12 is the last table created here and follows the same key and cascade rules.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag12",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag12", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag12_AppCacheEntries12_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag12_AppCacheTags12_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
