/*
 * Builds the schema pieces for the PostgreSQL cache entry-to-tag link tables of generations 26,
 * 27, 28 and the latest one. Each columns method returns two non-null bigint columns packed into
 * an EntryTagKey, which EF Core uses as the column shape when creating a table. Each keys method
 * takes the CreateTableBuilder<EntryTagKey> produced from such a columns lambda and adds a
 * composite primary key plus two cascading foreign keys.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Both columns are non-null because together they form the primary key; EF Core names
            /// each column after the EntryTagKey member it is assigned to.
            /// </summary>
            internal EntryTagKey CreateEntryTagColumns26(ColumnsBuilder table)
            {
                return new EntryTagKey(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            internal void AddEntryTagKeys26(CreateTableBuilder<EntryTagKey> table)
            {
                // The composite key (CacheEntryId, CacheTagId) lets one entry carry a given tag at
                // most once; the lambda must build EntryTagKey in the same member order as the
                // columns method.
                table.PrimaryKey("PK_AppCacheEntryTag26", x => new EntryTagKey(x.CacheEntryId, x.CacheTagId));
                // Cascade means deleting a row in AppCacheEntries26 also removes all of its tag
                // links.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag26_AppCacheEntries26_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a tag in AppCacheTags26 likewise drops its links, so with both cascades
                // a link row never outlives either side.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag26_AppCacheTags26_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same two-column shape as generation 26, returned as a new EntryTagKey for the
            /// generation 27 table.
            /// </summary>
            internal EntryTagKey CreateEntryTagColumns27(ColumnsBuilder table)
            {
                return new EntryTagKey(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Mirrors the generation 26 keys, but every constraint name and principal table ends
            /// in 27, so the constraint names stay distinct between the parallel tables.
            /// </summary>
            internal void AddEntryTagKeys27(CreateTableBuilder<EntryTagKey> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag27", x => new EntryTagKey(x.CacheEntryId, x.CacheTagId));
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
            }

            internal EntryTagKey CreateEntryTagColumns28(ColumnsBuilder table)
            {
                return new EntryTagKey(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Generation 28 copy of the key setup; the 28 suffix ties it to AppCacheEntries28 and
            /// AppCacheTags28.
            /// </summary>
            internal void AddEntryTagKeys28(CreateTableBuilder<EntryTagKey> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag28", x => new EntryTagKey(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag28_AppCacheEntries28_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag28_AppCacheTags28_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Column shape for the latest table, identical to the numbered generations, so a keys
            /// method built on EntryTagKey fits it too.
            /// </summary>
            internal EntryTagKey CreateEntryTagColumnsLatest(ColumnsBuilder table)
            {
                return new EntryTagKey(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
