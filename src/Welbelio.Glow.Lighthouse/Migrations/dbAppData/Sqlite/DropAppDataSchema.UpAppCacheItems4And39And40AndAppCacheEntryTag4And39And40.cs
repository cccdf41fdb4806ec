/*
 * Adds one step of a schema migration for a SQLite app-data database. It first loosens three
 * tick-count columns on each of three cache item tables, then creates three tag link tables. The
 * nine AlterColumn calls keep each column's INTEGER type and its default but drop the NOT NULL
 * rule: no oldNullable is given, so the old state counts as not nullable. Each new link table
 * pairs a cache entry with a cache tag through a two-column primary key and two cascading foreign
 * keys, and gets a separate index on its tag column. The entry and tag tables that each link table
 * points to must already exist when this runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_113(MigrationBuilder migrationBuilder)
        {
            // Only nullability changes here. The default -600000000000 is the same before and
            // after, so a row that omits this column on insert still gets that value rather than
            // null. EF Core's SQLite provider applies column changes like this by rebuilding the
            // table, since SQLite cannot alter a column in place.
            migrationBuilder.AlterColumn<long>(
                name: "ExpiresAtTime_Ticks",
                table: "AppCacheItems4",
                type: "INTEGER",
                nullable: true,
                defaultValue: -600000000000l,
                oldClrType: typeof(long),
                oldType: "INTEGER",
                oldDefaultValue: -600000000000l);

            // Same change on the next tick column of the same table. The l suffix makes the
            // default a long literal to match the long column type.
            migrationBuilder.AlterColumn<long>(
                name: "AbsoluteExpirationRelativeToNow_Ticks",
                table: "AppCacheItems4",
                type: "INTEGER",
                nullable: true,
                defaultValue: -600000000000l,
                oldClrType: typeof(long),
                oldType: "INTEGER",
                oldDefaultValue: -600000000000l);

            // Last of the three columns for table 4; after this step every tick column there
            // accepts null.
            migrationBuilder.AlterColumn<long>(
                name: "AbsoluteExpiration_Ticks",
                table: "AppCacheItems4",
                type: "INTEGER",
                nullable: true,
                defaultValue: -600000000000l,
                oldClrType: typeof(long),
                oldType: "INTEGER",
                oldDefaultValue: -600000000000l);

            // The same three-column change repeats for table 40 and then 39. The order among
            // tables does not matter, because each AlterColumn touches only its own table.
            migrationBuilder.AlterColumn<long>(
                name: "ExpiresAtTime_Ticks",
                table: "AppCacheItems40",
                type: "INTEGER",
                nullable: true,
                defaultValue: -600000000000l,
                oldClrType: typeof(long),
                oldType: "INTEGER",
                oldDefaultValue: -600000000000l);

            migrationBuilder.AlterColumn<long>(
                name: "AbsoluteExpirationRelativeToNow_Ticks",
                table: "AppCacheItems40",
                type: "INTEGER",
                nullable: true,
                defaultValue: -600000000000l,
                oldClrType: typeof(long),
                oldType: "INTEGER",
                oldDefaultValue: -600000000000l);

            migrationBuilder.AlterColumn<long>(
                name: "AbsoluteExpiration_Ticks",
                table: "AppCacheItems40",
                type: "INTEGER",
                nullable: true,
                defaultValue: -600000000000l,
                oldClrType: typeof(long),
                oldType: "INTEGER",
                oldDefaultValue: -600000000000l);

            migrationBuilder.AlterColumn<long>(
                name: "ExpiresAtTime_Ticks",
                table: "AppCacheItems39",
                type: "INTEGER",
                nullable: true,
                defaultValue: -600000000000l,
                oldClrType: typeof(long),
                oldType: "INTEGER",
                oldDefaultValue: -600000000000l);

            migrationBuilder.AlterColumn<long>(
                name: "AbsoluteExpirationRelativeToNow_Ticks",
                table: "AppCacheItems39",
                type: "INTEGER",
                nullable: true,
                defaultValue: -600000000000l,
                oldClrType: typeof(long),
                oldType: "INTEGER",
                oldDefaultValue: -600000000000l);

            migrationBuilder.AlterColumn<long>(
                name: "AbsoluteExpiration_Ticks",
                table: "AppCacheItems39",
                type: "INTEGER",
                nullable: true,
                defaultValue: -600000000000l,
                oldClrType: typeof(long),
                oldType: "INTEGER",
                oldDefaultValue: -600000000000l);

            // Link table for set 39, with one row per entry-tag pair. Both ids are required longs,
            // so a pair cannot be stored with either side missing.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag39",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each pair unique, so linking the same tag to the
                    // same entry twice fails. Because the key leads with CacheEntryId, lookups by
                    // entry can use the key's index.
                    table.PrimaryKey("PK_AppCacheEntryTag39", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade delete: removing a row from AppCacheEntries39 also removes its link
                    // rows, so no link is left pointing at a missing entry.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag39_AppCacheEntries39_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Same cascade on the tag side: deleting a tag drops every link to it, while
                    // the linked entries themselves stay.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag39_AppCacheTags39_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 4 repeats the layout of set 39. The numeric suffix is kept the same across the
            // table, its principal tables and its constraint names.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag4",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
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

            // Set 40 follows the same layout, pointing at AppCacheEntries40 and AppCacheTags40.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag40",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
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

            // The primary key leads with CacheEntryId, so a lookup by tag alone cannot use it.
            // This index covers that lookup, including the search for link rows when a tag is
            // deleted.
            migrationBuilder.CreateIndex(
                name: "IX_AppCacheEntryTag4_CacheTagId",
                table: "AppCacheEntryTag4",
                column: "CacheTagId");

            migrationBuilder.CreateIndex(
                name: "IX_AppCacheEntryTag39_CacheTagId",
                table: "AppCacheEntryTag39",
                column: "CacheTagId");

            // Each index is created after its table, as it must be. The three index calls could
            // run in any order among themselves.
            migrationBuilder.CreateIndex(
                name: "IX_AppCacheEntryTag40_CacheTagId",
                table: "AppCacheEntryTag40",
                column: "CacheTagId");
        }
    }
}
