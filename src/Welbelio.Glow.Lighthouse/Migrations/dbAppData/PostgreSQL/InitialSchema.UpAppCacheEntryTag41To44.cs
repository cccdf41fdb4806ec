/*
 * Creates four join tables, AppCacheEntryTag41 through AppCacheEntryTag44, as one step of the
 * migration's Up path. Each table links a row of the same-numbered AppCacheEntries table to a row
 * of the same-numbered AppCacheTags table. The four definitions match except for that number. Each
 * table has two non-null bigint columns that form a composite primary key and act as foreign keys
 * with cascade delete. The referenced entry and tag tables must already exist when Up_127 runs, or
 * PostgreSQL rejects the foreign keys.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_127(MigrationBuilder migrationBuilder)
        {
            // Both columns are bigint, which maps to long, and neither allows nulls, since both
            // are part of the primary key.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag41",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // With the composite key, each entry–tag pair can be stored at most once.
                    // Because CacheEntryId leads the key, the key's index serves lookups by entry,
                    // while lookups by tag alone cannot use its leading column.
                    table.PrimaryKey("PK_AppCacheEntryTag41", x => new { x.CacheEntryId, x.CacheTagId });
                    // A CacheEntryId with no matching Id in AppCacheEntries41 is rejected.
                    // Deleting that entry row also deletes all of its tag links here.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag41_AppCacheEntries41_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a row from AppCacheTags41 likewise removes every link to that tag,
                    // while the linked entries themselves stay in place.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag41_AppCacheTags41_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This definition has the same shape as table 41, but it points at the 42 entry and
            // tag tables. A change to one of the four copies usually has to be repeated in the
            // others.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag42",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The 42 tables follow the same rule: one link per entry–tag pair, with the
                    // key led by CacheEntryId.
                    table.PrimaryKey("PK_AppCacheEntryTag42", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag42_AppCacheEntries42_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries42",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag42_AppCacheTags42_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags42",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table links the 43 entry and tag tables, with the same columns and cascade
            // rules as above.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag43",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag43", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag43_AppCacheEntries43_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag43_AppCacheTags43_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table links the 44 entry and tag tables, completing the range that this step
            // creates.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag44",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // For example, entry 7 tagged with tag 3 is stored as (7, 3), and a second
                    // insert of (7, 3) violates PK_AppCacheEntryTag44.
                    table.PrimaryKey("PK_AppCacheEntryTag44", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag44_AppCacheEntries44_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Because both foreign keys cascade, deleting either the entry or the tag
                    // removes the shared link row.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag44_AppCacheTags44_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
