/*
 * Creates four link tables, AppCacheEntryTag35 to AppCacheEntryTag38, each pairing a cache entry
 * id with a cache tag id from the principal tables of the same number. The four definitions match
 * apart from the number in their names. Each table has a composite primary key and two cascading
 * foreign keys. The referenced AppCacheEntriesNN and AppCacheTagsNN tables must already exist with
 * an Id column when this runs, or SQL Server rejects the foreign key constraints.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

/// <inheritdoc />
public partial class DropAppDataTables : Migration
{
    /// <inheritdoc />
    private void Up_130(MigrationBuilder migrationBuilder)
    {
        // Both columns are non-nullable bigint, so every row must name one existing entry and one
        // existing tag. There is no identity column; the row's identity is the pair itself.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag35",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                // The key spans both columns, so one entry can carry many tags and one tag many
                // entries, but each pair is stored once: inserting (5, 9) a second time violates
                // this key.
                table.PrimaryKey("PK_AppCacheEntryTag35", x => new { x.CacheEntryId, x.CacheTagId });
                // With cascade, deleting AppCacheEntries35 row Id 5 also removes every link row
                // whose CacheEntryId is 5. No manual cleanup of links is needed before removing an
                // entry.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag35_AppCacheEntries35_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a tag likewise removes all of its link rows, while the entries
                // themselves remain.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag35_AppCacheTags35_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Table 36 uses the same layout but points only at AppCacheEntries36 and AppCacheTags36,
        // so links never cross between numbered sets.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag36",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag36", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag36_AppCacheEntries36_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag36_AppCacheTags36_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Table 37 follows the same pattern, with both keys bound to the tables numbered 37.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag37",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag37", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag37_AppCacheEntries37_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag37_AppCacheTags37_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Table 38 is the last in the sequence, and its constraint names keep the same numbered
        // scheme.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag38",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag38", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag38_AppCacheEntries38_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Any new numbered set must keep the matching number in the table name, the PK and
                // FK names, and both principal tables. Otherwise the links would point at another
                // set's rows.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag38_AppCacheTags38_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
