/*
 * Records, inside one migration step, the creation of twenty-two SQLite link tables that join
 * cache entries to cache tags, one table per numbered set: 2, 3, 16 to 25 and 29 to 38. Up_112
 * only adds CreateTable operations to the MigrationBuilder it receives; EF Core turns them into
 * SQL and runs them in recorded order when the migration is applied. Each table holds a pair of
 * 64-bit ids, keyed on the pair, with cascading foreign keys to the entries and tags tables that
 * carry the same number. A link row can therefore only join an entry and a tag from one set. No
 * link table here references another, so the order of the blocks carries no dependency between
 * them.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_112(MigrationBuilder migrationBuilder)
        {
            // Set 16 comes first because the blocks follow ordinal order of the table names.
            // Comparing AppCacheEntryTag16 with AppCacheEntryTag2, the first differing character
            // is '1' against '2', so every name whose number starts with 1 sorts ahead of 2, and
            // even 19 precedes 2.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag16",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the pair, so one entry can carry many tags and one tag can mark
                    // many entries. Inserting the same pair twice, for example (5, 9) and then (5,
                    // 9) again, fails with a uniqueness violation instead of storing a duplicate
                    // link.
                    table.PrimaryKey("PK_AppCacheEntryTag16", x => new { x.CacheEntryId, x.CacheTagId });
                    // With SQLite foreign-key enforcement on, cascade means deleting row Id 5 from
                    // AppCacheEntries16 removes every link row here whose CacheEntryId is 5. The
                    // tags those links named stay in AppCacheTags16.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag16_AppCacheEntries16_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The tag side cascades too: deleting a tag drops only its links and leaves
                    // the entries in place, so rows in this table do not stop either parent from
                    // being deleted.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag16_AppCacheTags16_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 17 repeats the set 16 layout with every name carrying 17. The shared suffix
            // across the link, entries and tags table names is what binds a link row to the
            // parents of its own set.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag17",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Column order in the key matters for the index SQLite builds on it. Lookups
                    // by CacheEntryId alone can use its leading column, while lookups by
                    // CacheTagId alone cannot.
                    table.PrimaryKey("PK_AppCacheEntryTag17", x => new { x.CacheEntryId, x.CacheTagId });
                    // Both key columns are also foreign-key columns. Once enforcement is on, a set
                    // 17 link row can exist only while its entry and its tag both exist.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag17_AppCacheEntries17_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // SQLite cannot add a foreign key to an existing table with ALTER TABLE, so
                    // both references have to be declared inside this CreateTable call rather than
                    // added afterward.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag17_AppCacheTags17_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both set 18 columns are non-nullable, so a link missing either id is rejected rather
            // than stored half-filled.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag18",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Each id is typed as long and stored as INTEGER, so it covers SQLite's signed
                    // 64-bit range and large parent Ids fit without truncation.
                    table.PrimaryKey("PK_AppCacheEntryTag18", x => new { x.CacheEntryId, x.CacheTagId });
                    // The principal table and column are plain strings. A misspelling here is not
                    // caught at compile time and shows up only once the SQL runs or rows are
                    // written.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag18_AppCacheEntries18_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The tag-side cascade mirrors the entry side. Removing row 9 from
                    // AppCacheTags18 removes links such as (5, 9) and (6, 9), while entries 5 and
                    // 6 remain.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag18_AppCacheTags18_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 19 is the last name starting with 1 before ordinal order reaches
            // AppCacheEntryTag2.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag19",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Because CacheEntryId leads the set 19 key, a query for all tags of one entry
                    // can be served from the key's index.
                    table.PrimaryKey("PK_AppCacheEntryTag19", x => new { x.CacheEntryId, x.CacheTagId });
                    // The entry reference for set 19 points at Id in AppCacheEntries19. With
                    // enforcement on, a link's CacheEntryId must already be present there when the
                    // row is inserted.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag19_AppCacheEntries19_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The tag reference for set 19 works the same way, cascading from
                    // AppCacheTags19.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag19_AppCacheTags19_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 2 falls between 19 and 20. The name comparison stops at the first differing
            // character, where '2' beats every '1'. AppCacheEntryTag2 then sorts before
            // AppCacheEntryTag20 because it is a prefix of that name.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag2",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Dropping either column from the set 2 key would let the same entry-tag pair
                    // be stored more than once.
                    table.PrimaryKey("PK_AppCacheEntryTag2", x => new { x.CacheEntryId, x.CacheTagId });
                    // A delete of many rows from AppCacheEntries2 also clears all their tag links
                    // in this table through the cascade, within the same statement.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag2_AppCacheEntries2_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The tag-side cascade for set 2 applies to rows deleted from AppCacheTags2.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag2_AppCacheTags2_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Sets 20 to 25 follow in order. No link table references another, so reordering these
            // blocks would break no reference between them.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag20",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Cascades run only from parent to child. Deleting the last link of an entry
                    // leaves the entry row in AppCacheEntries20 untouched.
                    table.PrimaryKey("PK_AppCacheEntryTag20", x => new { x.CacheEntryId, x.CacheTagId });
                    // The constraint name embeds the link table, the principal table and the
                    // column. It is fixed text, so renaming a table elsewhere does not change it.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag20_AppCacheEntries20_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries20",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag20_AppCacheTags20_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags20",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 21 keeps the same column list, CacheEntryId then CacheTagId, which also fixes
            // their order in the SQLite table that gets created.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag21",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows at most one row per entry-tag pair in set 21.
                    table.PrimaryKey("PK_AppCacheEntryTag21", x => new { x.CacheEntryId, x.CacheTagId });
                    // The entry-side reference for set 21 uses AppCacheEntries21.Id as its parent
                    // column.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag21_AppCacheEntries21_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries21",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag21_AppCacheTags21_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags21",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 22 has the same shape. Only the numeric suffix changes across the table, key and
            // constraint names.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag22",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Because the key covers every column, a link row in set 22 carries no data
                    // beyond the pair itself.
                    table.PrimaryKey("PK_AppCacheEntryTag22", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag22_AppCacheEntries22_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag22_AppCacheTags22_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 23 follows the same pattern. Its two foreign keys point only at tables numbered
            // 23.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag23",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag23", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag23_AppCacheEntries23_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The tag reference for set 23 cascades from AppCacheTags23, so tag removal
                    // cleans up its links here.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag23_AppCacheTags23_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 24 reuses the layout. Duplicate pairs are rejected by PK_AppCacheEntryTag24.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag24",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag24", x => new { x.CacheEntryId, x.CacheTagId });
                    // Entry rows removed from AppCacheEntries24 take their set 24 links with them.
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

            // Set 25 ends the first numeric run. The next block is set 29, so this method creates
            // no link tables for sets 26 to 28.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag25",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The set 25 key follows the same entry-then-tag order as every other set
                    // here.
                    table.PrimaryKey("PK_AppCacheEntryTag25", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag25_AppCacheEntries25_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag25_AppCacheTags25_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 29 sorts before set 3 by the first-differing-character rule, since '2' precedes
            // '3'.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag29",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // In set 29, a pair such as (12, 40) can appear once, while (12, 41) and (13,
                    // 40) are separate valid links.
                    table.PrimaryKey("PK_AppCacheEntryTag29", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag29_AppCacheEntries29_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag29_AppCacheTags29_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 3 sits between 29 and 30. AppCacheEntryTag3 is a prefix of AppCacheEntryTag30,
            // so it sorts first.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag3",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag3", x => new { x.CacheEntryId, x.CacheTagId });
                    // The entry reference for set 3 targets AppCacheEntries3, not a table from
                    // another set.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag3_AppCacheEntries3_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag3_AppCacheTags3_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // From set 30 to set 38 the order is plainly numeric, because every name shares the
            // leading '3' and differs only in the last digit.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag30",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The set 30 key rejects repeated pairs just as in the other sets.
                    table.PrimaryKey("PK_AppCacheEntryTag30", x => new { x.CacheEntryId, x.CacheTagId });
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

            // Set 31 repeats the layout with both parents numbered 31.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag31",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag31", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag31_AppCacheEntries31_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a row from AppCacheTags31 removes each set 31 link that names it.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag31_AppCacheTags31_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 32 uses the same non-nullable pair of INTEGER ids.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag32",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag32", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag32_AppCacheEntries32_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag32_AppCacheTags32_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 33 repeats the pattern, with its constraints named after AppCacheEntryTag33.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag33",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag33", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag33_AppCacheEntries33_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag33_AppCacheTags33_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 34 follows, with the same cascade on both references.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag34",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag34", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag34_AppCacheEntries34_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag34_AppCacheTags34_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 35 keeps CacheEntryId as the leading key column.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag35",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag35", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag35_AppCacheEntries35_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag35_AppCacheTags35_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 36 repeats the layout, with parents AppCacheEntries36 and AppCacheTags36.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag36",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag36", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag36_AppCacheEntries36_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries36",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag36_AppCacheTags36_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags36",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 37 follows the same pattern, cascading from both of its parents.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag37",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag37", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag37_AppCacheEntries37_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag37_AppCacheTags37_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Set 38 is the final table. Once it is recorded the method returns, and nothing
            // touches the database until the migration is applied.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag38",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag38", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag38_AppCacheEntries38_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries38",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The last tag reference cascades from AppCacheTags38, like every other
                    // tag-side reference in this method.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag38_AppCacheTags38_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags38",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
