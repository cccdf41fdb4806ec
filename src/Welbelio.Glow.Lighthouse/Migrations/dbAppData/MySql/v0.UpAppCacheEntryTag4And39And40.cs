using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_71(MigrationBuilder migrationBuilder)
        {
            // The referenced AppCacheEntries39 and AppCacheTags39 tables must already exist when
            // this runs, because MySQL rejects a foreign key to a missing table. Each link table
            // refers only to the entry and tag tables with its own number.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag39",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The two-column key lets an entry carry a given tag at most once, so
                    // inserting the same pair twice fails. CacheEntryId leads, so this key also
                    // serves lookups by entry.
                    table.PrimaryKey("PK_AppCacheEntryTag39", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting an entry removes its link rows, so no link outlives its entry.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag39_AppCacheEntries39_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag detaches it from every entry without deleting the entries.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag39_AppCacheTags39_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as the table above, bound to the tables numbered 4.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag4",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag4", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag4_AppCacheEntries4_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag4_AppCacheTags4_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape again, bound to the tables numbered 40.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag40",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag40", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag40_AppCacheEntries40_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries40",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag40_AppCacheTags40_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags40",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
