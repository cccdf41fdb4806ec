/*
 * Creates ten link tables in PostgreSQL, one for each of the numbered sets 1, 2, 3 and 25 to 31,
 * and each pairs a row of AppCacheEntriesN with a row of AppCacheTagsN for the same N. Every table
 * has the same shape: two non-null bigint columns, a composite primary key over both, and two
 * cascading foreign keys. The numbered sets never reference each other, so the order of the
 * CreateTable calls among themselves does not matter. They are issued in text order of their
 * names, which is why 3 falls between 29 and 30. The referenced AppCacheEntriesN and AppCacheTagsN
 * tables must already exist when Up_123 runs, or the foreign keys cannot be created.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_123(MigrationBuilder migrationBuilder)
        {
            // Link table for set 1. Each row means one cache entry carries one tag, so an entry
            // with three tags has three rows here.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag1",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The key covers the pair, so an entry may have many tags and a tag many
                    // entries, but the same pair can appear only once. For example, rows (7, 3)
                    // and (7, 9) may coexist, while a second (7, 3) is rejected. CacheEntryId is
                    // the leading key column.
                    table.PrimaryKey("PK_AppCacheEntryTag1", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade means that deleting entry 7 from AppCacheEntries1 also removes every
                    // AppCacheEntryTag1 row whose CacheEntryId is 7, so no link points at a
                    // missing entry.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag1_AppCacheEntries1_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag likewise removes its link rows. The entries themselves stay,
                    // and only lose that tag.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag1_AppCacheTags1_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as set 1, but both foreign keys point only at set 2 tables. An id from
            // AppCacheEntries1 stored here would fail the check unless it also exists in
            // AppCacheEntries2.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag2",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Pair key for set 2, with the same rule on duplicates.
                    table.PrimaryKey("PK_AppCacheEntryTag2", x => new { x.CacheEntryId, x.CacheTagId });
                    // Removing a set 2 entry clears its links here only. Tables of other sets are
                    // untouched.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag2_AppCacheEntries2_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Removing a set 2 tag clears its links here.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag2_AppCacheTags2_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 25 follows the same pattern. The column types are bigint to match the long
            // properties and the Id keys of the principal tables.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag25",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Composite key for set 25. Neither column is nullable, so a link row always
                    // names both an entry and a tag.
                    table.PrimaryKey("PK_AppCacheEntryTag25", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade from AppCacheEntries25, keyed on its Id column.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag25_AppCacheEntries25_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from AppCacheTags25. Deleting tag 9 there removes (7, 9) from this
                    // table, and AppCacheEntryTag26 is not affected.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag25_AppCacheTags25_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 26 link table, with identical columns and constraints.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag26",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Composite key for set 26.
                    table.PrimaryKey("PK_AppCacheEntryTag26", x => new { x.CacheEntryId, x.CacheTagId });
                    // Entry side cascade for set 26.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag26_AppCacheEntries26_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Tag side cascade for set 26.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag26_AppCacheTags26_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 27 link table.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag27",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Pair key for set 27.
                    table.PrimaryKey("PK_AppCacheEntryTag27", x => new { x.CacheEntryId, x.CacheTagId });
                    // Entry deletions in set 27 cascade here.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag27_AppCacheEntries27_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Tag deletions in set 27 cascade here.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag27_AppCacheTags27_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 28 link table.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag28",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Pair key for set 28.
                    table.PrimaryKey("PK_AppCacheEntryTag28", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade from set 28 entries.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag28_AppCacheEntries28_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from set 28 tags.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag28_AppCacheTags28_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 29 link table.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag29",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Pair key for set 29.
                    table.PrimaryKey("PK_AppCacheEntryTag29", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade from set 29 entries.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag29_AppCacheEntries29_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from set 29 tags.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag29_AppCacheTags29_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 3 comes here because the tables are created in name order. It has no link to
            // sets 25 to 29, so creating it after them is harmless.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag3",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Pair key for set 3.
                    table.PrimaryKey("PK_AppCacheEntryTag3", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade from AppCacheEntries3.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag3_AppCacheEntries3_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from AppCacheTags3.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag3_AppCacheTags3_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 30 link table.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag30",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Pair key for set 30.
                    table.PrimaryKey("PK_AppCacheEntryTag30", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade from set 30 entries.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag30_AppCacheEntries30_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from set 30 tags.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag30_AppCacheTags30_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 31 is the last link table created by this method.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag31",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Pair key for set 31.
                    table.PrimaryKey("PK_AppCacheEntryTag31", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade from set 31 entries. If a link row must outlive its entry, this
                    // action and the matching ones above would all need changing.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag31_AppCacheEntries31_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from set 31 tags. It closes the last of the ten tables, and the
                    // method returns without creating any further index.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag31_AppCacheTags31_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
