using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Pomelo.EntityFrameworkCore.MySql.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_67(MigrationBuilder migrationBuilder)
        {
            // AppCacheEntries16 and AppCacheTags16 must already exist, with an Id matching bigint,
            // or the foreign keys below cannot be created.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag16",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Each entry-tag pair can appear only once, so inserting a duplicate link
                    // fails. Because the key starts with CacheEntryId, it also serves lookups by
                    // entry.
                    table.PrimaryKey("PK_AppCacheEntryTag16", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting a cache entry removes its link rows, and deleting a tag does the
                    // same through the next key. Neither deletion touches rows on the other side.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag16_AppCacheEntries16_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // InnoDB needs an index that starts with CacheTagId for this key. The primary
                    // key starts with CacheEntryId, so InnoDB builds a separate index.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag16_AppCacheTags16_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as AppCacheEntryTag16, but it links only to the tables ending in 17.
            // Entries and tags from different suffixes never share a link table.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag17",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag17", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag17_AppCacheEntries17_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag17_AppCacheTags17_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout again, tied only to the tables ending in 18.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag18",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag18", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag18_AppCacheEntries18_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag18_AppCacheTags18_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout again, tied only to the tables ending in 19.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag19",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag19", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag19_AppCacheEntries19_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag19_AppCacheTags19_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
