/*
 * Creates four PostgreSQL link tables, numbered 37 to 40, that pair cache entries with cache tags
 * as the upgrade step of an Entity Framework Core migration. Each table holds only two integer key
 * columns and uses both together as its primary key. Each column points at the Id of the matching
 * numbered entries or tags table, with cascading deletes. No table references another of the four,
 * so their creation order among themselves does not matter. Each one does need its numbered
 * entries and tags tables to exist when it is created.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class AddAppJobTags : Migration
    {
        /// <summary>
        /// Entity Framework Core calls this when the migration is applied, and the CreateTable
        /// calls run in the order written.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-nullable, so a link row cannot exist without both an entry id
            // and a tag id.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag37",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "integer", nullable: false),
                    CacheTagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the pair, so one entry can carry many tags and one tag many
                    // entries, but the same pair cannot appear twice. For example, (5, 2) and (5,
                    // 3) are both accepted, while a second (5, 2) is rejected with a key
                    // violation.
                    table.PrimaryKey("PK_AppCacheEntryTag37", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting a row in AppCacheEntries37 removes all its link rows here.
                    // Inserting a CacheEntryId that matches no Id there is rejected.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag37_AppCacheEntries37_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag from AppCacheTags37 removes every link row that uses it,
                    // while the entries themselves stay.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag37_AppCacheTags37_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as set 37, but tied only to AppCacheEntries38 and AppCacheTags38, so
            // links never cross between numbered sets.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag38",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "integer", nullable: false),
                    CacheTagId = table.Column<int>(type: "integer", nullable: false)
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

            // Set 39 repeats the pattern, so a change to one table's columns or keys has to be
            // copied to the other three to keep them alike.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag39",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "integer", nullable: false),
                    CacheTagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag39", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag39_AppCacheEntries39_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag39_AppCacheTags39_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Last of the four sets, tied to AppCacheEntries40 and AppCacheTags40.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag40",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "integer", nullable: false),
                    CacheTagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The key and foreign key names all carry the table number, which keeps each
                    // constraint name distinct from those of the other three sets.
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
        }
    }
}
