/*
 * Creates four many-to-many link tables on PostgreSQL, one for each numbered cache partition from
 * 33 through 36, each pairing a cache entry with a cache tag. Every table has the same shape: two
 * non-null uuid columns forming a composite primary key, and two foreign keys that cascade deletes
 * from the entry and tag tables with the same number. The four CreateTable calls do not depend on
 * each other. Each one does need its referenced AppCacheEntriesNN and AppCacheTagsNN tables, with
 * an Id column, to exist already when this migration runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    [DbContext(typeof(dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20250704054116_v1")]
    public partial class AddAppJobTags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A link row carries only the two ids, so its presence alone records that the entry
            // has that tag.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag33",
                columns: table => new
                {
                    CacheEntryId = table.Column<Guid>(type: "uuid", nullable: false),
                    CacheTagId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each entry-tag pair unique, so inserting the same
                    // pair twice fails with a key violation. Because CacheEntryId is the leading
                    // column, the key's index also serves lookups by entry.
                    table.PrimaryKey("PK_AppCacheEntryTag33", x => new { x.CacheEntryId, x.CacheTagId });
                    // Deleting a cache entry removes all of its tag links, so an entry can be
                    // deleted without first clearing its rows from this table.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag33_AppCacheEntries33_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag likewise removes its links from every entry, while the
                    // entries themselves remain.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag33_AppCacheTags33_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Every name embeds the partition number because primary key names become index names,
            // which PostgreSQL requires to be unique within a schema.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag34",
                columns: table => new
                {
                    CacheEntryId = table.Column<Guid>(type: "uuid", nullable: false),
                    CacheTagId = table.Column<Guid>(type: "uuid", nullable: false)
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
                    // The tag key references AppCacheTags34 rather than another partition's tags,
                    // so an entry here can only be linked to a tag with the same number.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag34_AppCacheTags34_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Partition 35 uses the same columns, key and cascade rules as the other partitions,
            // and only its numbered names differ.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag35",
                columns: table => new
                {
                    CacheEntryId = table.Column<Guid>(type: "uuid", nullable: false),
                    CacheTagId = table.Column<Guid>(type: "uuid", nullable: false)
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

            // Partition 36 is the last table created here, which completes the set for partitions
            // 33 through 36.
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag36",
                columns: table => new
                {
                    CacheEntryId = table.Column<Guid>(type: "uuid", nullable: false),
                    CacheTagId = table.Column<Guid>(type: "uuid", nullable: false)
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
                    // As in the other partitions, removing a tag from AppCacheTags36 also removes
                    // its link rows here.
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag36_AppCacheTags36_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags36",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
