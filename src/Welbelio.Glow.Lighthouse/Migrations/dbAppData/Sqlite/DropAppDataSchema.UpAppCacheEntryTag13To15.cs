/*
 * Builds three numbered many-to-many link tables, one each for sets 13, 14 and 15, that pair a
 * cache entry with a cache tag. Each table holds only the two long ids and is keyed by the pair.
 * Each id points at the Id column of the entries or tags table that carries the same number. Both
 * foreign keys cascade, so a link row goes away when either its entry or its tag is deleted. The
 * three CreateTable calls are independent and have the same shape.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_107(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-null SQLite INTEGER values mapped to long, so a link always
            // names exactly one entry and one tag.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag13",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each entry–tag pair unique: linking entry 5 to tag 9
                    // a second time fails instead of adding a duplicate row, while entry 5 with
                    // tag 10 is accepted.
                    table.PrimaryKey("PK_AppCacheEntryTag13", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting a row in AppCacheEntries13 removes all of its tag links in this
                    // table.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag13_AppCacheEntries13_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag in AppCacheTags13 likewise removes its links, while the
                    // entries themselves stay.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag13_AppCacheTags13_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 14 references only AppCacheEntries14 and AppCacheTags14, so a link here cannot
            // point at a set 13 entry or tag.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag14",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag14", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag14_AppCacheEntries14_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag14_AppCacheTags14_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 15 repeats the same columns, composite key and cascade rules against
            // AppCacheEntries15 and AppCacheTags15.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag15",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag15", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag15_AppCacheEntries15_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag15_AppCacheTags15_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
