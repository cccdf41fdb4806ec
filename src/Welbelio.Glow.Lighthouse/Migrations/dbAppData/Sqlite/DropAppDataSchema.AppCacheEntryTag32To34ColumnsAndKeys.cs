/*
 * Supplies column and constraint callbacks for Entity Framework Core migrations on SQLite that
 * build tables linking cache entries to cache tags in the 32, 33 and 34 sets. Each column builder
 * returns an EntryTagKey holding two required INTEGER columns, which a CreateTable call can take
 * as its columns object. The matching AddEntryTagConstraints method receives a builder typed on
 * that same EntryTagKey. It declares a composite primary key and two cascading foreign keys by
 * selecting columns through its properties, so the two halves must use the same key type.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Both columns are long values stored as SQLite INTEGER and marked not nullable, so
            /// every link row needs both an entry id and a tag id. No column name is passed, so
            /// each column takes its name from the EntryTagKey property it is placed in.
            /// </summary>
            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildFirstEntryTagColumns(ColumnsBuilder table)
            {
                // The first argument becomes CacheEntryId and the second CacheTagId, the same
                // order the primary key lambdas use when they build an EntryTagKey.
                return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            internal void AddEntryTagConstraints32(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The key covers both columns in the order CacheEntryId, CacheTagId, so an entry
                // can carry a given tag only once while either id alone may repeat. For example,
                // rows (5, 2) and (5, 3) can coexist, but a second (5, 2) is rejected.
                table.PrimaryKey("PK_AppCacheEntryTag32", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
                // With cascade delete, deleting a row in AppCacheEntries32 also deletes the link
                // rows that point to it.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag32_AppCacheEntries32_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Tags follow the same rule: deleting a row in AppCacheTags32 deletes its links
                // but leaves the linked entries in place.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag32_AppCacheTags32_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Each call creates new column operations on the ColumnsBuilder passed in, so the
            /// result belongs only to that table.
            /// </summary>
            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildSecondEntryTagColumns(ColumnsBuilder table)
            {
                return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            internal void AddEntryTagConstraints33(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // Mirrors the 32 constraints against the 33 tables. The key and foreign key names
                // carry the suffix, which keeps them distinct from the other sets.
                table.PrimaryKey("PK_AppCacheEntryTag33", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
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
            }

            /// <summary>
            /// Same two-column shape as the other builders, created on whichever table's
            /// ColumnsBuilder is supplied.
            /// </summary>
            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildThirdEntryTagColumns(ColumnsBuilder table)
            {
                return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            internal void AddEntryTagConstraints34(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // Same composite key and cascading links as the 32 and 33 versions, pointed at
                // AppCacheEntries34 and AppCacheTags34.
                table.PrimaryKey("PK_AppCacheEntryTag34", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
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
            }

            /// <summary>
            /// Another copy of the two required INTEGER columns, built in the same argument order.
            /// </summary>
            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildFourthEntryTagColumns(ColumnsBuilder table)
            {
                return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }
        }
    }
}
