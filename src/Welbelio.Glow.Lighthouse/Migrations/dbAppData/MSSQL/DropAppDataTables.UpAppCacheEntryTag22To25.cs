/*
 * Creates four many-to-many link tables, AppCacheEntryTag22 through AppCacheEntryTag25, each
 * joining a cache entry table to a cache tag table with the same numeric suffix. Up_128 issues one
 * CreateTable call per suffix, and all four tables share one shape: two non-null bigint columns
 * that form a composite primary key, each also a cascading foreign key. The numbered principal
 * tables must already exist when this runs, because each foreign key names them directly.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        private void Up_128(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Suffix 22. Both columns are non-null, so every row links exactly one entry to
            // exactly one tag.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag22",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets a given entry-tag pair be stored only once. Inserting
                    // (5, 7) twice fails, while (5, 7) and (5, 8) can coexist.
                    table.PrimaryKey("PK_AppCacheEntryTag22", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade delete: removing the row with Id 5 from AppCacheEntries22 also
                    // deletes every link row whose CacheEntryId is 5, while the tags themselves
                    // stay.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag22_AppCacheEntries22_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries22",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    // Same cascade on the tag side: deleting a tag from AppCacheTags22 drops its
                    // link rows and leaves the entries in place.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag22_AppCacheTags22_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags22",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });

            // Suffix 23 repeats the suffix 22 layout exactly; only the table, key and constraint
            // names change.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag23",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag23", x => new { x.CacheEntryId, x.CacheTagId });
                    // The foreign keys of suffix 23 reference only AppCacheEntries23 and
                    // AppCacheTags23, so links never cross between numbered sets.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag23_AppCacheEntries23_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries23",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag23_AppCacheTags23_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags23",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });

            // Suffix 24 has the same layout, with its own primary key and constraint names
            // carrying the suffix.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag24",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Constraint names embed the suffix so that the four tables never collide on
                    // key or foreign key names within the database.
                    table.PrimaryKey("PK_AppCacheEntryTag24", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag24_AppCacheEntries24_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries24",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag24_AppCacheTags24_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags24",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });

            // Suffix 25 is the last table created here, with the same layout and cascade rules as
            // the other three.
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
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    // As in each table, both foreign keys cascade, so a row here disappears when
                    // either its entry or its tag is deleted.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag25_AppCacheTags25_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags25",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });
        }
    }
}
