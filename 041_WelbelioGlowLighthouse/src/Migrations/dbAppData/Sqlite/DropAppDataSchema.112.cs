using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Up creates one join table per partition number, 0 through 38, which makes 39 tables.
            // Each table links only the entries and tags of its own partition: AppCacheEntryTagN
            // points at AppCacheEntriesN and AppCacheTagsN, so a link between an entry in one
            // partition and a tag in another cannot be stored. Adding a partition means adding
            // another block in which the table, key, constraint and principal table names all
            // carry the same new number.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag0",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The pair (CacheEntryId, CacheTagId) is the whole key, so an entry carries a
                    // given tag at most once in a partition. Inserting the same pair a second time
                    // fails with a constraint error; it does not add a second row. CacheEntryId
                    // leads the key, so the key's index serves lookups by entry, or by entry and
                    // tag together. A search by tag alone cannot seek on this index. Because the
                    // key spans two columns, it is not an alias for SQLite's rowid, and the table
                    // keeps its own hidden rowid.
                    table.PrimaryKey("PK_AppCacheEntryTag0", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting a row from AppCacheEntries0 removes every link row here that names
                    // it. For example, an entry carrying three tags takes three rows out of this
                    // table. The tag rows themselves stay, even when no entry uses them any more.
                    // SQLite applies the cascade only on connections where foreign key enforcement
                    // is switched on.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag0_AppCacheEntries0_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag from AppCacheTags0 removes its links here but leaves the
                    // entries that carried it. Both foreign keys cascade, so while enforcement is
                    // on, a link row never outlives either of its ends.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag0_AppCacheTags0_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Tables are created in string order of their names, so 10 through 19 come between 1
            // and 2, and 20 through 29 come between 2 and 3. No join table refers to another join
            // table, so this order has no effect on the resulting schema.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag1",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Both columns are declared not null, so every link row names a real entry id
                    // and a real tag id. A link that is only half known cannot be stored.
                    table.PrimaryKey("PK_AppCacheEntryTag1", x => new { x.CacheEntryId, x.CacheTagId });
                    // SQLite resolves the principal table when rows are written, not when this
                    // table is created. Inserting into AppCacheEntryTag1 therefore needs
                    // AppCacheEntries1 to exist with an Id column at that moment.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag1_AppCacheEntries1_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // SQLite requires the referenced Id to be the primary key or a unique column
                    // of AppCacheTags1. If it is not, writes to this table fail with a foreign key
                    // mismatch error.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag1_AppCacheTags1_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Partition 10 follows partition 1 here only because of string ordering. Its key and
            // both constraints still point at tables numbered 10, the same as every other block.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag10",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key name includes the partition number, which keeps constraint names
                    // distinct across the 39 tables even though the column pairs are identical.
                    table.PrimaryKey("PK_AppCacheEntryTag10", x => new { x.CacheEntryId, x.CacheTagId });
                    // The column type is INTEGER, and long maps to SQLite's 64-bit signed integer.
                    // Ids up to 9,223,372,036,854,775,807 fit without loss.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag10_AppCacheEntries10_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag10_AppCacheTags10_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag11",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // SQLite cannot add or drop a primary key or foreign key on an existing table.
                    // Changing the key or constraints defined in these blocks later therefore
                    // means rebuilding the table.
                    table.PrimaryKey("PK_AppCacheEntryTag11", x => new { x.CacheEntryId, x.CacheTagId });
                    // A cascade from AppCacheEntries11 touches only AppCacheEntryTag11. Links held
                    // in other partitions are never reached by deletes in this one.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag11_AppCacheEntries11_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries11",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag11_AppCacheTags11_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags11",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag12",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Duplicate pairs are rejected per partition only. The same pair of numbers
                    // may appear in AppCacheEntryTag12 and in AppCacheEntryTag13, because the two
                    // rows refer to different parent tables.
                    table.PrimaryKey("PK_AppCacheEntryTag12", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag12_AppCacheEntries12_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries12",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag12_AppCacheTags12_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags12",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Partition 13 has the same shape as every other block: two non-null long columns, a
            // two-column key and two cascading foreign keys.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag13",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag13", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag13_AppCacheEntries13_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag13_AppCacheTags13_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag14",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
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
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag15",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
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
                });

            // In each block, the table name, the key name, both constraint names and both
            // principal tables must agree on one number. If only one of them differed, links would
            // be checked against another partition's rows.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag16",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag16", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag16_AppCacheEntries16_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag16_AppCacheTags16_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag17",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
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

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag18",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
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

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag19",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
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

            // Partition 2 appears after 19 because the names sort as strings. Its constraints
            // still refer to AppCacheEntries2 and AppCacheTags2.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag2",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag2", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag2_AppCacheEntries2_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag2_AppCacheTags2_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Partition 20 starts the third run of the string ordering: 2, 20 through 29, then 3.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag20",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag20", x => new { x.CacheEntryId, x.CacheTagId });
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

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag21",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag21", x => new { x.CacheEntryId, x.CacheTagId });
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

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag22",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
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
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag23_AppCacheTags23_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The cascade direction runs from entries and tags to links, never the other way.
            // Removing a link row here deletes neither the entry in AppCacheEntries24 nor the tag
            // in AppCacheTags24.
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

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag25",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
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
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag25_AppCacheTags25_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag26",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag26", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag26_AppCacheEntries26_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag26_AppCacheTags26_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag27",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag27", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag27_AppCacheEntries27_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag27_AppCacheTags27_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag28",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag28", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag28_AppCacheEntries28_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag28_AppCacheTags28_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag29",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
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

            // Partition 3 appears after 29 for the same string ordering reason as partitions 2 and
            // 10.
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

            // Partitions 30 through 38 follow partition 3, which closes the string ordering.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag30",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheTagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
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
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag31_AppCacheTags31_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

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

            // Partition 38 is the highest number created, so the numbers run from 0 through 38.
            // That gives 39 join tables, 39 composite keys and 78 cascading foreign keys.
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
