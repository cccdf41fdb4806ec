using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

/// <inheritdoc />
public partial class v0 : global::Microsoft.EntityFrameworkCore.Migrations.Migration
{
    /// <inheritdoc />
    private void Up_73(MigrationBuilder migrationBuilder)
    {
        // AppCacheEntries45 and AppCacheTags45 must already exist when this runs, because the
        // foreign keys are created together with the table.
        migrationBuilder.CreateTable(
            name: "AppCacheEntryTag45",
            columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                // The pair of ids is the key, so an entry can carry a given tag only once, and
                // inserting the same pair again fails. CacheEntryId comes first in the key, so
                // lookups by entry can use it.
                table.PrimaryKey("PK_AppCacheEntryTag45", x => new { x.CacheEntryId, x.CacheTagId });
                // Cascade removes link rows when their entry or tag is deleted, so no link
                // outlives either side and deleting a tagged entry is not blocked.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag45_AppCacheEntries45_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries45",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag45_AppCacheTags45_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags45",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            })
            .Annotation("MySQL:Charset", "utf8mb4");

        // Same layout as AppCacheEntryTag45. Each numbered link table points only at the entry and
        // tag tables with the same number.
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
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag46_AppCacheTags46_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags46",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            })
            .Annotation("MySQL:Charset", "utf8mb4");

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
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag47_AppCacheTags47_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags47",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            })
            .Annotation("MySQL:Charset", "utf8mb4");
    }
    
    /// <inheritdoc />
    private void Down_73(MigrationBuilder migrationBuilder)
    {
        // Only the link tables are dropped, and entry and tag rows stay. None of the three
        // references another, so their drop order does not matter.
        migrationBuilder.DropTable(
            name: "AppCacheEntryTag45");

        migrationBuilder.DropTable(
            name: "AppCacheEntryTag46");

        migrationBuilder.DropTable(
            name: "AppCacheEntryTag47");
    }
}
