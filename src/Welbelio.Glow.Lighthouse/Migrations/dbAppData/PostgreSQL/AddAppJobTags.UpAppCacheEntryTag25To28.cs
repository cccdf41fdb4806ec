/*
 * Creates four link tables, AppCacheEntryTag25 through AppCacheEntryTag28, when Entity Framework
 * Core applies this step to the PostgreSQL schema context named in the attribute. Each table has
 * two integer columns that together form the primary key. Each column is also a foreign key, with
 * cascading delete, into the matching numbered entries table or tags table. The four CreateTable
 * calls do not depend on one another. Each one does need its own AppCacheEntriesNN and
 * AppCacheTagsNN tables, with an Id column, to exist already when Up runs, or creating the foreign
 * keys fails.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    [DbContext(typeof(dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20250704054116_v1")]
    public partial class AddAppJobTags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-nullable, so every link row names exactly one entry and one
            // tag. "Integer" is passed through as the PostgreSQL store type.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag25",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "Integer", nullable: false),
                    CacheTagId = table.Column<int>(type: "Integer", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets an entry carry many tags and a tag cover many
                    // entries, but rejects a repeated pair: entry 5 may link to tags 3 and 4, yet
                    // a second (5, 3) row fails.
                    table.PrimaryKey("PK_AppCacheEntryTag25", x => new { x.CacheEntryId, x.CacheTagId });
                    // Cascade means deleting entry Id 5 from AppCacheEntries25 also removes every
                    // AppCacheEntryTag25 row whose CacheEntryId is 5, so no link points at a
                    // missing entry.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag25_AppCacheEntries25_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // In the same way, deleting a tag from AppCacheTags25 removes only its link
                    // rows, while the entries it tagged stay.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag25_AppCacheTags25_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This definition matches the one above except for the numeric suffix, which here
            // binds to the 26 entries and tags tables.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag26",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "Integer", nullable: false),
                    CacheTagId = table.Column<int>(type: "Integer", nullable: false)
                },
                constraints: table =>
                {
                    // The key name carries the suffix because PostgreSQL requires index names,
                    // including the one behind a primary key, to be unique within a schema.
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

            // This table has the same layout again, tied to AppCacheEntries27 and AppCacheTags27.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag27",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "Integer", nullable: false),
                    CacheTagId = table.Column<int>(type: "Integer", nullable: false)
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

            // This is the last table of the step, tied to AppCacheEntries28 and AppCacheTags28
            // with the same keys and cascade rules.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag28",
                columns: table => new
                {
                    CacheEntryId = table.Column<int>(type: "Integer", nullable: false),
                    CacheTagId = table.Column<int>(type: "Integer", nullable: false)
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
                    // Deleting a tag from AppCacheTags28 clears only the rows of this table, not
                    // the link rows in tables 25 to 27.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag28_AppCacheTags28_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
