/*
 * Creates four join tables, AppCacheEntryTag29 to AppCacheEntryTag32, for this migration's Up
 * path. Each table links a cache entry to a cache tag through two int columns, and its key is the
 * pair of those columns. Each table has two cascading foreign keys: one to the entries table with
 * the same number and one to the tags table with the same number. Those numbered AppCacheEntries
 * and AppCacheTags tables must already exist when these statements run, because SQL Server checks
 * foreign key targets when it creates the constraint.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;

    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        /// <inheritdoc />
        private void Up_4(MigrationBuilder migrationBuilder)
        {
            // Both columns are required and are not identity columns, so every row must carry ids
            // that already exist in AppCacheEntries29.Id and AppCacheTags29.Id.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag29",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "int", nullable: false),
                    CacheTagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows one row per entry-tag pair. Inserting (5, 7) twice
                    // fails, while (5, 7) and (5, 8) can coexist. The key's column order also
                    // means lookups by CacheEntryId alone can seek on it.
                    table.PrimaryKey("PK_AppCacheEntryTag29", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting entry 5 from AppCacheEntries29 makes the server delete every
                    // AppCacheEntryTag29 row whose CacheEntryId is 5.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag29_AppCacheEntries29_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag likewise removes its link rows for every entry. The tags
                    // themselves are never deleted through this table.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag29_AppCacheTags29_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This has the same shape as table 29. Its constraint names and principal tables all
            // carry the suffix 30, so renaming one of them means changing all of them together.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag30",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "int", nullable: false),
                    CacheTagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag30", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascades from AppCacheEntries30 only, so deleting rows in another numbered
                    // entries table leaves this table untouched.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag30_AppCacheEntries30_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag30_AppCacheTags30_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This is the same pattern for suffix 31. Keep its column definitions identical to the
            // other numbered tables so rows can be handled the same way.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag31",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "int", nullable: false),
                    CacheTagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag31", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade delete ties the lifetime of these link rows to AppCacheEntries31.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag31_AppCacheEntries31_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag31_AppCacheTags31_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The last table in the run takes suffix 32, and its foreign keys point at
            // AppCacheEntries32 and AppCacheTags32.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag32",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "int", nullable: false),
                    CacheTagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key name must be unique in the database, which is why each numbered
                    // table gets its own PK name.
                    table.PrimaryKey("PK_AppCacheEntryTag32", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag32_AppCacheEntries32_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Removing a row from AppCacheTags32 cascades here and clears that tag from
                    // all entries.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag32_AppCacheTags32_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
