/*
 * Sets the keys of four link tables that pair cache entries with cache tags, one table for each
 * suffix from 37 to 40. Each method takes a table builder whose row type exposes the CacheEntryId
 * and CacheTagId columns. It adds a two-column primary key to that builder. It also adds two
 * cascading foreign keys: one to the matching entries table and one to the matching tags table.
 * The methods share no state, so they can be called in any order.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            /// <summary>
            /// Configures the suffix-37 link table. Both principal tables it names,
            /// AppCacheEntries37 and AppCacheTags37, must already exist when these constraints are
            /// created, because each foreign key points at their Id column.
            /// </summary>
            internal void BuildAppCacheEntryTag37(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The composite key lets a given entry be linked to a given tag only once.
                // Inserting the pair (5, 9) a second time fails, while (5, 10) is accepted.
                table.PrimaryKey("PK_AppCacheEntryTag37", x => new { x.CacheEntryId, x.CacheTagId });
                // Deleting a row from AppCacheEntries37 also removes every link row that holds its
                // Id.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag37_AppCacheEntries37_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a tag likewise removes all of its links, so no link row can refer to a
                // missing tag.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag37_AppCacheTags37_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same shape as the suffix-37 method. Only the names carry 38, and they point at
            /// AppCacheEntries38 and AppCacheTags38.
            /// </summary>
            internal void BuildAppCacheEntryTag38(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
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
            }

            /// <summary>
            /// The suffix-39 copy of the same key and cascade rules.
            /// </summary>
            internal void BuildAppCacheEntryTag39(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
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
            }

            /// <summary>
            /// The suffix-40 copy. Changing the key columns or the delete behaviour in one method
            /// leaves the other three tables unchanged.
            /// </summary>
            internal void BuildAppCacheEntryTag40(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag40", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag40_AppCacheEntries40_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Cascades from AppCacheTags40 complete the last table's constraints.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag40_AppCacheTags40_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
