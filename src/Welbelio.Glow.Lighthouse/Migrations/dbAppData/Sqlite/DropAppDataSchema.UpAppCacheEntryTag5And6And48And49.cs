/*
 * Creates four many-to-many link tables, each tying rows of a cache entries table to rows of the
 * cache tags table with the same numeric suffix (48, 49, 5 and 6). All four share one shape: two
 * non-null 64-bit INTEGER columns, a composite primary key over both, and a cascading foreign key
 * on each. The AppCacheEntriesN and AppCacheTagsN tables, each with an Id column, must already
 * exist when Up_116 runs, or the foreign keys cannot be created. The link tables never reference
 * one another, so their creation order has no dependency.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_116(MigrationBuilder migrationBuilder)
        {
            // The 48 table links AppCacheEntries48 to AppCacheTags48, and since neither column is
            // nullable, every link row names both an entry and a tag.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag48",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Keying on both columns lets one entry carry many tags and one tag cover many
                    // entries, while any given pair appears only once: a second row with
                    // CacheEntryId 3 and CacheTagId 9 is rejected.
                    table.PrimaryKey("PK_AppCacheEntryTag48", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade on delete: removing the AppCacheEntries48 row with Id 7 also removes
                    // every link row whose CacheEntryId is 7, and leaves the tag rows in place.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag48_AppCacheEntries48_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting a tag drops only its link rows, never the entries it was
                    // attached to.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag48_AppCacheTags48_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as the 48 table, bound to the 49 entry and tag tables, with the suffix
            // in every constraint name so the names stay distinct across the four tables.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag49",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag49", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag49_AppCacheEntries49_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag49_AppCacheTags49_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The suffix 5 table comes after 48 and 49, which is harmless because no link table
            // points at another.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag5",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The same pair rule holds here, so tagging an entry that already has the tag
                    // must not insert a second row.
                    table.PrimaryKey("PK_AppCacheEntryTag5", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag5_AppCacheEntries5_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag5_AppCacheTags5_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Suffix 6 is the last table, and its two foreign keys target the Id column of
            // AppCacheEntries6 and AppCacheTags6.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag6",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag6", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag6_AppCacheEntries6_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // As in the other three tables, deleting a row in the tags table cascades only
                    // into this link table.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag6_AppCacheTags6_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
