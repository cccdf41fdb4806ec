/*
 * Builds the column and key definitions for four numbered link tables, AppCacheEntryTag16 to
 * AppCacheEntryTag19, each joining a cache entry to a cache tag. A CreateEntryTagColumns method
 * returns the column pair, and EF's CreateTable names each column after the property of that pair
 * that holds it. The matching AddEntryTagKeys method then receives the table builder typed on that
 * same pair and adds a composite primary key and two cascading foreign keys. The numbered variants
 * differ only in the table names they refer to.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using EntryTagColumns = global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Sets the keys for AppCacheEntryTag16 and expects the table builder created from
            /// CreateEntryTagColumns16's column pair, so that CacheEntryId and CacheTagId resolve
            /// to those columns.
            /// </summary>
            internal void AddEntryTagKeys16(CreateTableBuilder<EntryTagColumns> table)
            {
                // The constructor arguments name the key columns, in the order CacheEntryId then
                // CacheTagId. Each entry and tag pair can therefore appear only once, and
                // inserting the same pair twice fails.
                table.PrimaryKey("PK_AppCacheEntryTag16", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                // With a cascade delete, removing a row from AppCacheEntries16 also removes every
                // link row whose CacheEntryId holds that row's Id.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag16_AppCacheEntries16_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // This key works like the entry key, so deleting a tag from AppCacheTags16 also
                // drops its link rows. An entry can lose its links through either parent.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag16_AppCacheTags16_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Both columns are non-null 64-bit values stored as SQLite INTEGER, which matches
            /// their use as primary key parts and as references to the parents' Id columns.
            /// </summary>
            internal EntryTagColumns CreateEntryTagColumns16(ColumnsBuilder table)
            {
                // The two columns are passed by position, the same way the key methods build the
                // pair, so the first becomes CacheEntryId and the second CacheTagId.
                return new EntryTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            /// <summary>
            /// This does the same as AddEntryTagKeys16, but for AppCacheEntryTag17, which points to
            /// AppCacheEntries17 and AppCacheTags17.
            /// </summary>
            internal void AddEntryTagKeys17(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag17", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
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
            }

            /// <summary>
            /// These are the column pair for AppCacheEntryTag17, built the same way as those for
            /// table 16.
            /// </summary>
            internal EntryTagColumns CreateEntryTagColumns17(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            /// <summary>
            /// The key layout for AppCacheEntryTag18 follows the same pattern and points to
            /// AppCacheEntries18 and AppCacheTags18.
            /// </summary>
            internal void AddEntryTagKeys18(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag18", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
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
            }

            /// <summary>
            /// These are the columns for table 18. Changing a type here requires the same change in
            /// the referenced Id columns.
            /// </summary>
            internal EntryTagColumns CreateEntryTagColumns18(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            /// <summary>
            /// The keys for AppCacheEntryTag19 point to AppCacheEntries19 and AppCacheTags19. Both
            /// foreign keys cascade on delete.
            /// </summary>
            internal void AddEntryTagKeys19(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag19", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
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
            }
        }
    }
}
