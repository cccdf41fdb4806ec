/*
 * Describes link tables that join cache entries to cache tags, for table creation inside a
 * migration. Each Define*Columns method builds two non-null bigint columns and wraps them in an
 * EntryTagKey, whose CacheEntryId and CacheTagId properties give the columns their names. Each
 * Build*Table method receives a builder typed on that same EntryTagKey and adds a composite
 * primary key plus two cascading foreign keys. EF Core runs the columns callback before the
 * constraints callback, so the constraint lambdas here select from columns that already exist.
 */
#pragma warning disable IDE0060

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The x passed to each lambda here is the EntryTagKey holding the table's column
            /// builders, so x.CacheEntryId and x.CacheTagId pick real columns.
            /// </summary>
            internal void BuildEntryTag1Table(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The key is composite, entry first and tag second, so a given entry links to a
                // given tag at most once while either id may repeat across rows.
                table.PrimaryKey("PK_AppCacheEntryTag1", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
                // Cascade means deleting a row from AppCacheEntries1 also deletes every link row
                // pointing at it, so no tag link outlives its entry.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag1_AppCacheEntries1_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The tag side cascades too: deleting a tag from AppCacheTags1 removes its links
                // without touching the entries themselves.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag1_AppCacheTags1_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// Both columns are non-null, as SQL Server requires for primary key columns; leaving
            /// the names unset lets the EntryTagKey property names become the column names.
            /// </summary>
            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineEntryTag1Columns(ColumnsBuilder table)
            {
                return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
            /// <summary>
            /// Same shape as the Tag1 builder, but every constraint targets AppCacheEntries10 and
            /// AppCacheTags10; the names carry the suffix because SQL Server constraint names must
            /// be unique within a schema.
            /// </summary>
            internal void BuildEntryTag10Table(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag10", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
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
            }
            /// <summary>
            /// Produces the same pair of bigint columns as the Tag1 version; each call yields fresh
            /// builders for its own table.
            /// </summary>
            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineEntryTag10Columns(ColumnsBuilder table)
            {
                return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
            /// <summary>
            /// Set 11 links entries and tags through AppCacheEntries11 and AppCacheTags11, again
            /// cascading from both parents.
            /// </summary>
            internal void BuildEntryTag11Table(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag11", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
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
            }
            /// <summary>
            /// Column shape for set 11, identical to sets 1 and 10.
            /// </summary>
            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineEntryTag11Columns(ColumnsBuilder table)
            {
                return new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
            /// <summary>
            /// Set 12 keeps the same key and cascade rules; its columns object must still expose
            /// CacheEntryId and CacheTagId, since these lambdas read them.
            /// </summary>
            internal void BuildEntryTag12Table(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag12", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag12_AppCacheEntries12_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With both foreign keys cascading, removing a parent row on either side clears
                // the matching link rows here.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag12_AppCacheTags12_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
