using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_66(MigrationBuilder migrationBuilder)
        {
            // Runs only after AppCacheEntries13 and AppCacheTags13 exist, because both foreign
            // keys refer to their Id columns. MySQL also rejects the keys unless those Id columns
            // are bigint, matching the columns here.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag13",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Each entry–tag pair can be stored only once, so inserting a duplicate link
                    // fails. Because CacheEntryId leads, this key also serves as the index MySQL
                    // requires for the entry foreign key.
                    table.PrimaryKey("PK_AppCacheEntryTag13", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting a cache entry removes its links instead of being blocked by them.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag13_AppCacheEntries13_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag removes its links from every entry that had it.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag13_AppCacheTags13_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:Table:CharSet", "utf8mb4");

            // Same shape as AppCacheEntryTag13, but its keys accept only entries and tags from the
            // 14 tables, so links never cross table sets.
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
                })
                .Annotation("MySql:Table:CharSet", "utf8mb4");

            // Same shape again, bound to the 15 tables.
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
                })
                .Annotation("MySql:Table:CharSet", "utf8mb4");
        }
    }
}
