/*
 * Creates four link tables, AppCacheEntryTag22 through AppCacheEntryTag25, each recording which
 * cache tags belong to which cache entries within one numbered set. The four tables have the same
 * shape: two non-null bigint columns, a composite primary key over both, and two cascading foreign
 * keys. Each table points only at the entry and tag tables with its own number. Because the
 * foreign keys name those tables, they must already exist when Up_121 runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_121(MigrationBuilder migrationBuilder)
        {
            // Holds one row per entry-tag pair in set 22, so a many-to-many link needs no extra
            // columns; both columns are required because each row must point at both sides.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag22",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each pair unique, so inserting the same pair twice
                    // fails; with CacheEntryId leading, its index also serves lookups of all tags
                    // for one entry.
                    table.PrimaryKey("PK_AppCacheEntryTag22", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting a row in AppCacheEntries22 removes its link rows here, leaving the
                    // tags themselves untouched.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag22_AppCacheEntries22_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag likewise removes only its link rows, never the entries it was
                    // attached to.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag22_AppCacheTags22_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as table 22, but bound to AppCacheEntries23 and AppCacheTags23, so a link
            // can never join an entry and a tag from different sets.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag23",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Again unique per pair, which keeps repeat tagging of one entry out of set
                    // 23.
                    table.PrimaryKey("PK_AppCacheEntryTag23", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag23_AppCacheEntries23_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag23_AppCacheTags23_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 24 repeats the pattern against AppCacheEntries24 and AppCacheTags24.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag24",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag24", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag24_AppCacheEntries24_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag24_AppCacheTags24_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 25 is the last of the four tables created by this method.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag25",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag25", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag25_AppCacheEntries25_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // If AppCacheTags25 does not yet exist, creating this constraint fails and the
                    // migration stops at this point.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag25_AppCacheTags25_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
