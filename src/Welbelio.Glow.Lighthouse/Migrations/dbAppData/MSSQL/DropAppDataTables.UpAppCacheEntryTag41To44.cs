/*
 * Builds four SQL Server link tables, AppCacheEntryTag41 through AppCacheEntryTag44, each joining
 * one cache-entry table to one cache-tag table with the same numeric suffix. Up_131 issues one
 * CreateTable per suffix, and each table gets a two-column composite primary key and two cascading
 * foreign keys. For each suffix, the entries and tags tables must already exist when this step
 * runs, because SQL Server rejects a foreign key to a missing table. The four blocks differ only
 * in their suffix, so a change to one usually belongs in all four.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_131(MigrationBuilder migrationBuilder)
        {
            // Suffix 41: both columns are non-nullable bigint, so every link row names exactly one
            // entry and one tag. SQL Server also requires the referenced Id columns to have a
            // matching type.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag41",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false),
                },
                constraints: table =>
                {
                    // The pair itself is the key, so a given entry and tag can be linked only
                    // once. Inserting (5, 7) twice fails, while (5, 8) is a separate row. There is
                    // no surrogate Id column.
                    table.PrimaryKey("PK_AppCacheEntryTag41", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting an entry row, say Id 5 in AppCacheEntries41, removes every link row
                    // here with CacheEntryId 5 but leaves the tags themselves in place.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag41_AppCacheEntries41_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade
                    );
                    // Deleting a tag likewise removes its links to all entries in this suffix
                    // group, but not the entries.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag41_AppCacheTags41_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade
                    );
                }
            );

            // Suffix 42 repeats the 41 layout against AppCacheEntries42 and AppCacheTags42.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag42",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false),
                },
                constraints: table =>
                {
                    // Constraint names carry the suffix because SQL Server needs them to be unique
                    // within a schema.
                    table.PrimaryKey("PK_AppCacheEntryTag42", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag42_AppCacheEntries42_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries42",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade
                    );
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag42_AppCacheTags42_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags42",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade
                    );
                }
            );

            // Suffix 43 repeats the same layout against AppCacheEntries43 and AppCacheTags43.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag43",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false),
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag43", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag43_AppCacheEntries43_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade
                    );
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag43_AppCacheTags43_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade
                    );
                }
            );

            // Suffix 44 is the last table created by this step and follows the same pattern.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag44",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false),
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag44", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag44_AppCacheEntries44_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade
                    );
                    // Like the other tag keys, this cascade lets a tag be deleted without first
                    // clearing its links by hand.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag44_AppCacheTags44_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade
                    );
                }
            );
        }
    }
}
