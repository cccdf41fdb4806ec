using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_65(MigrationBuilder migrationBuilder)
        {
            // Only link tables are created here. AppCacheEntriesN and AppCacheTagsN must already
            // exist when this runs, or MySQL rejects the foreign keys. Each link table pairs only
            // with the entry and tag tables of its own number. The collation annotation only sets
            // the default for character columns, and these tables have none.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag1",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The pair is the whole key, so an entry can carry a given tag only once, and
                    // inserting the same pair again fails with a duplicate-key error. InnoDB
                    // clusters rows by this key, entry id first.
                    table.PrimaryKey("PK_AppCacheEntryTag1", x => new { x.CacheEntryId, x.CacheTagId });
                    // MySQL needs a foreign key column and its referenced column to have matching
                    // types, so the referenced Id columns must stay bigint.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag1_AppCacheEntries1_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade on both sides means deleting an entry or a tag drops its links, so
                    // no link outlives either end.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag1_AppCacheTags1_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("Relational:Collation", "utf8mb4_unicode_520_nopad_ci");

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag10",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The same key rules as AppCacheEntryTag1 apply here: a pair is unique and
                    // entry id leads.
                    table.PrimaryKey("PK_AppCacheEntryTag10", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag10_AppCacheEntries10_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Links in set 10 point only at AppCacheTags10, never at the tags of another
                    // set.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag10_AppCacheTags10_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("Relational:Collation", "utf8mb4_unicode_520_nopad_ci");

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag11",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag11", x => new { x.CacheEntryId, x.CacheTagId });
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
                })
                .Annotation("Relational:Collation", "utf8mb4_unicode_520_nopad_ci");

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag12",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // This table follows the same key, cascade and collation rules as the other
                    // link tables.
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
                })
                .Annotation("Relational:Collation", "utf8mb4_unicode_520_nopad_ci");
        }
    }
}
