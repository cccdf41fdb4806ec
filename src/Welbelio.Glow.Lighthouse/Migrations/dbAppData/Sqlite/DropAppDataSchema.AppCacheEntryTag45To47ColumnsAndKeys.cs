/*
 * Supplies the columns and keys for SQLite link tables that join cache entries to cache tags, in
 * generations numbered 45, 46 and 47. Each Columns method returns an EntryTagKey of two column
 * builders, and EF Core's CreateTable turns those properties into the table's columns. The
 * matching Constraints method takes a builder typed on that same EntryTagKey, so its lambdas can
 * pick CacheEntryId and CacheTagId by property. The signatures fit CreateTable's columns and
 * constraints arguments.
 */
#pragma warning disable CA1861
#pragma warning disable IDE0060
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

/// <inheritdoc />
public partial class DropAppDataSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Both columns are 64-bit integers stored as SQLite INTEGER and cannot be null, so every
        /// link row must name both an entry id and a tag id.
        /// </summary>
        internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> FirstEntryTagColumns(ColumnsBuilder table)
        {
            return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: false));
        }

        internal void FirstEntryTagConstraints(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
        {
            // The composite key over both ids lets an entry carry a given tag only once: inserting
            // the pair (7, 3) twice fails, while (7, 3) and (7, 4) can both exist.
            table.PrimaryKey("PK_AppCacheEntryTag45", x => new { x.CacheEntryId, x.CacheTagId });
            // With cascade, deleting the row with Id 7 from AppCacheEntries45 also deletes every
            // link row whose CacheEntryId is 7, so no link outlives its entry.
            table.ForeignKey(
                  name: "FK_AppCacheEntryTag45_AppCacheEntries45_CacheEntryId",
                  column: x => x.CacheEntryId,
                  principalTable: "AppCacheEntries45",
                  principalColumn: "Id",
                  onDelete: ReferentialAction.Cascade);
            // In the same way, deleting a tag from AppCacheTags45 removes its link rows, while the
            // entries those rows pointed to are kept.
            table.ForeignKey(
                  name: "FK_AppCacheEntryTag45_AppCacheTags45_CacheTagId",
                  column: x => x.CacheTagId,
                  principalTable: "AppCacheTags45",
                  principalColumn: "Id",
                  onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Builds the same two non-nullable INTEGER columns as the generation 45 method. Only the
        /// paired constraints differ, in their names and in the tables they reference.
        /// </summary>
        internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> SecondEntryTagColumns(ColumnsBuilder table)
        {
            return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: false));
        }

        internal void SecondEntryTagConstraints(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
        {
            // Every key name here carries 46 and references AppCacheEntries46 and AppCacheTags46,
            // which keeps this link table tied to its own generation's tables.
            table.PrimaryKey("PK_AppCacheEntryTag46", x => new { x.CacheEntryId, x.CacheTagId });
            table.ForeignKey(
                  name: "FK_AppCacheEntryTag46_AppCacheEntries46_CacheEntryId",
                  column: x => x.CacheEntryId,
                  principalTable: "AppCacheEntries46",
                  principalColumn: "Id",
                  onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                  name: "FK_AppCacheEntryTag46_AppCacheTags46_CacheTagId",
                  column: x => x.CacheTagId,
                  principalTable: "AppCacheTags46",
                  principalColumn: "Id",
                  onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Builds the same column pair for generation 47.
        /// </summary>
        internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> ThirdEntryTagColumns(ColumnsBuilder table)
        {
            return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: false));
        }

        internal void ThirdEntryTagConstraints(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
        {
            // Applies the same composite key and cascading rules as generations 45 and 46, this
            // time against the 47 tables.
            table.PrimaryKey("PK_AppCacheEntryTag47", x => new { x.CacheEntryId, x.CacheTagId });
            table.ForeignKey(
                  name: "FK_AppCacheEntryTag47_AppCacheEntries47_CacheEntryId",
                  column: x => x.CacheEntryId,
                  principalTable: "AppCacheEntries47",
                  principalColumn: "Id",
                  onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                  name: "FK_AppCacheEntryTag47_AppCacheTags47_CacheTagId",
                  column: x => x.CacheTagId,
                  principalTable: "AppCacheTags47",
                  principalColumn: "Id",
                  onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Builds the same two non-nullable INTEGER columns again, so a table built from it has the
        /// same EntryTagKey shape as the others.
        /// </summary>
        internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> FourthEntryTagColumns(ColumnsBuilder table)
        {
            return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: false));
        }
    }
}
