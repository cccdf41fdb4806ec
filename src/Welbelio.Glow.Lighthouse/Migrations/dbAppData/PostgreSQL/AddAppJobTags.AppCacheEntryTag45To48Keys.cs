/*
 * Configures the keys of four link tables, numbered 45 to 48, each joining a cache entry to a
 * cache tag. Each method receives the create-table builder for its table, whose columns are
 * CacheEntryId and CacheTagId. It adds a composite primary key over those two columns and two
 * cascading foreign keys, one to the matching AppCacheEntries table and one to the matching
 * AppCacheTags table. The principal tables must exist when the statement runs, because PostgreSQL
 * rejects a foreign key to an absent table.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using System.Text.Json;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class AddAppJobTags : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// The composite key makes each entry and tag pair unique, so the same tag can be
            /// linked to the same entry at most once; a repeated pair fails on insert.
            /// </summary>
            internal void CreateAppCacheEntryTag45Table(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // CacheEntryId comes first, so the key's index serves lookups by entry, or by
                // entry and tag together, but not by tag alone.
                table.PrimaryKey("PK_AppCacheEntryTag45", x => new { x.CacheEntryId, x.CacheTagId });
                // Deleting a row from AppCacheEntries45 also deletes every link row that names it,
                // so no link is left pointing at a missing entry.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag45_AppCacheEntries45_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a tag removes only its link rows; the entries it was linked to remain.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag45_AppCacheTags45_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The same shape as table 45. The suffix must match across the key names and both
            /// principal tables, or the links would point into another numbered set.
            /// </summary>
            internal void CreateAppCacheEntryTag46Table(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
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
            /// Table 47 follows the same pattern, with its own key names and principal tables.
            /// </summary>
            internal void CreateAppCacheEntryTag47Table(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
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
            /// Table 48 completes the set in the same way.
            /// </summary>
            internal void CreateAppCacheEntryTag48Table(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag48", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag48_AppCacheEntries48_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // As in each table, removing a tag cascades only to its link rows.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag48_AppCacheTags48_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
