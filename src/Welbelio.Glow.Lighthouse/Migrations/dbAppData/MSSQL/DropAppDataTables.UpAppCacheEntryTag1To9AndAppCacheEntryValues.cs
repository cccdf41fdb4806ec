/*
 * Creates nine numbered link tables and a separate value table in a SQL Server schema. Each link
 * table N holds pairs of bigint ids and ties them to AppCacheEntriesN and AppCacheTagsN through
 * foreign keys that cascade deletes, so a link row disappears when either side is removed. The
 * numbered sets never cross: table N points only at entries N and tags N. AppCacheEntryValues is
 * created last and stands alone, with no key and no foreign key. The numbered principal tables
 * must already exist when this runs, because a foreign key cannot name an absent table.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

/// <inheritdoc />
public partial class DropAppDataTables : Migration
{
    /// <inheritdoc />
    private void Up_133(MigrationBuilder migrationBuilder)
{
// Both columns are non-null bigints, so every link row names exactly one entry and one tag. The
// table has no surrogate id column.
migrationBuilder.CreateTable(
name: "AppCacheEntryTag1",
columns: table => new
{
    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
},
constraints: table =>
{
    // The composite key makes each (entry, tag) pair unique. Inserting (5, 7) twice fails, while
    // (5, 7) and (5, 8) can coexist, which gives a many-to-many link.
    table.PrimaryKey("PK_AppCacheEntryTag1", x => new { x.CacheEntryId, x.CacheTagId });
    // Deleting the AppCacheEntries1 row with Id 42 also deletes every AppCacheEntryTag1 row whose
    // CacheEntryId is 42.
    table.ForeignKey(
        name: "FK_AppCacheEntryTag1_AppCacheEntries1_CacheEntryId",
        column: x => x.CacheEntryId,
        principalTable: "AppCacheEntries1",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
    // Tag deletion cascades the same way. Removing AppCacheTags1 row 9 clears all links to tag 9
    // but leaves the linked entries in place.
    table.ForeignKey(
        name: "FK_AppCacheEntryTag1_AppCacheTags1_CacheTagId",
        column: x => x.CacheTagId,
        principalTable: "AppCacheTags1",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
});

// Set 2 has the same shape as set 1 but is bound to AppCacheEntries2 and AppCacheTags2. An id that
// exists only in set 1 is rejected here by the foreign key.
migrationBuilder.CreateTable(
name: "AppCacheEntryTag2",
columns: table => new
{
    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
},
constraints: table =>
{
    // The key lists the entry column before the tag column, so the key's index orders rows by
    // entry id first and then by tag id.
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

// Set 3 repeats the pattern. The key and foreign key names embed the set number, which keeps each
// constraint name distinct in the database.
migrationBuilder.CreateTable(
name: "AppCacheEntryTag3",
columns: table => new
{
    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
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

// In set 4, both foreign keys must find their targets in AppCacheEntries4 and AppCacheTags4, or
// the insert fails.
migrationBuilder.CreateTable(
name: "AppCacheEntryTag4",
columns: table => new
{
    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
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

// Set 5 follows the same rules: non-null ids, a unique pair per row, and cascading deletes from
// both parents.
migrationBuilder.CreateTable(
name: "AppCacheEntryTag5",
columns: table => new
{
    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
},
constraints: table =>
{
    table.PrimaryKey("PK_AppCacheEntryTag5", x => new { x.CacheEntryId, x.CacheTagId });
    table.ForeignKey(
        name: "FK_AppCacheEntryTag5_AppCacheEntries5_CacheEntryId",
        column: x => x.CacheEntryId,
        principalTable: "AppCacheEntries5",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
    table.ForeignKey(
        name: "FK_AppCacheEntryTag5_AppCacheTags5_CacheTagId",
        column: x => x.CacheTagId,
        principalTable: "AppCacheTags5",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
});

// In set 6, removing an entry and removing a tag each clear the matching links without touching
// the other parent table.
migrationBuilder.CreateTable(
name: "AppCacheEntryTag6",
columns: table => new
{
    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
},
constraints: table =>
{
    table.PrimaryKey("PK_AppCacheEntryTag6", x => new { x.CacheEntryId, x.CacheTagId });
    table.ForeignKey(
        name: "FK_AppCacheEntryTag6_AppCacheEntries6_CacheEntryId",
        column: x => x.CacheEntryId,
        principalTable: "AppCacheEntries6",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
    table.ForeignKey(
        name: "FK_AppCacheEntryTag6_AppCacheTags6_CacheTagId",
        column: x => x.CacheTagId,
        principalTable: "AppCacheTags6",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
});

// Set 7 is identical in structure to the others. Only the table and constraint names change with
// the number.
migrationBuilder.CreateTable(
name: "AppCacheEntryTag7",
columns: table => new
{
    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
},
constraints: table =>
{
    table.PrimaryKey("PK_AppCacheEntryTag7", x => new { x.CacheEntryId, x.CacheTagId });
    table.ForeignKey(
        name: "FK_AppCacheEntryTag7_AppCacheEntries7_CacheEntryId",
        column: x => x.CacheEntryId,
        principalTable: "AppCacheEntries7",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
    table.ForeignKey(
        name: "FK_AppCacheEntryTag7_AppCacheTags7_CacheTagId",
        column: x => x.CacheTagId,
        principalTable: "AppCacheTags7",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
});

// In set 8, a pair such as (3, 3) is valid, because the two ids refer to different tables.
migrationBuilder.CreateTable(
name: "AppCacheEntryTag8",
columns: table => new
{
    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
},
constraints: table =>
{
    table.PrimaryKey("PK_AppCacheEntryTag8", x => new { x.CacheEntryId, x.CacheTagId });
    table.ForeignKey(
        name: "FK_AppCacheEntryTag8_AppCacheEntries8_CacheEntryId",
        column: x => x.CacheEntryId,
        principalTable: "AppCacheEntries8",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
    table.ForeignKey(
        name: "FK_AppCacheEntryTag8_AppCacheTags8_CacheTagId",
        column: x => x.CacheTagId,
        principalTable: "AppCacheTags8",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
});

// Set 9 is the last numbered link table and completes the series from 1 to 9.
migrationBuilder.CreateTable(
name: "AppCacheEntryTag9",
columns: table => new
{
    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
},
constraints: table =>
{
    table.PrimaryKey("PK_AppCacheEntryTag9", x => new { x.CacheEntryId, x.CacheTagId });
    table.ForeignKey(
        name: "FK_AppCacheEntryTag9_AppCacheEntries9_CacheEntryId",
        column: x => x.CacheEntryId,
        principalTable: "AppCacheEntries9",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
    table.ForeignKey(
        name: "FK_AppCacheEntryTag9_AppCacheTags9_CacheTagId",
        column: x => x.CacheTagId,
        principalTable: "AppCacheTags9",
        principalColumn: "Id",
        onDelete: ReferentialAction.Cascade);
});

// No constraints block is given, so this table gets no primary key and no foreign keys. Duplicate
// rows are allowed, and deleting an entry or tag does not remove rows here. Its CacheEntryId is a
// Guid, unlike the bigint entry ids used in the numbered tables.
migrationBuilder.CreateTable(
name: "AppCacheEntryValues",
columns: table => new
{
    CacheEntryId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
    CacheTagId = table.Column<long>(type: "bigint", nullable: false),
    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
});
}
}
