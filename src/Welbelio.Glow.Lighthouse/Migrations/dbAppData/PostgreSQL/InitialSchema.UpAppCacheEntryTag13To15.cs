/*
 * Creates three identically shaped PostgreSQL join tables, numbered 13 to 15, each pairing a cache
 * entry with a cache tag from the AppCacheEntries and AppCacheTags tables of the same number. Each
 * table has just two non-null bigint columns, which together form the primary key and each point
 * by foreign key to the principal table's Id. Because of those foreign keys, the principal tables
 * must already exist when Up_118 runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <summary>
        /// Issues the three CreateTable operations one after another; the join tables do not
        /// reference each other, only their own numbered principal tables.
        /// </summary>
        private void Up_118(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag13",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets one entry carry many tags and one tag cover many
                    // entries, but it rejects a second row for the same pair, so inserting (5, 9)
                    // twice fails.
                    table.PrimaryKey("PK_AppCacheEntryTag13", x => new { x.CacheEntryId, x.CacheTagId });
                    // With cascade, deleting entry 5 from AppCacheEntries13 also removes every
                    // link row whose CacheEntryId is 5, while the tags themselves stay.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag13_AppCacheEntries13_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting a tag drops its link rows but not the entries; a link row
                    // can only exist while both of its ends exist.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag13_AppCacheTags13_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as AppCacheEntryTag13 but bound to the set-14 principal tables, so a link
            // row cannot mix an entry and a tag from different numbered sets.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag14",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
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

            // The last table repeats the pattern for set 15, with the same key and cascade rules.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag15",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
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
