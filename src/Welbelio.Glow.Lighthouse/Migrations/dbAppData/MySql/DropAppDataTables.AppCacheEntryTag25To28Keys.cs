/*
 * Sets the primary key and the two foreign keys for the cache entry-tag link tables numbered 25
 * through 28. Each method takes the builder from a CreateTable call whose columns expose
 * CacheEntryId and CacheTagId. It adds a composite primary key on those columns and two cascading
 * foreign keys to the entry and tag tables with the same number. The class holds no state, so the
 * methods can be called in any order and on any instance.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// A shared instance for callers. The public constructor still lets more instances be
            /// made, which is harmless because there is no state.
            /// </summary>
            public static readonly CacheEntryTagTables Instance = new CacheEntryTagTables();

            public CacheEntryTagTables()
            {
            }

            /// <summary>
            /// The composite key means each entry-tag pair can appear only once. With cascade
            /// deletes, deleting entry 7 from AppCacheEntries25 removes every AppCacheEntryTag25
            /// row whose CacheEntryId is 7. Deleting a tag does the same for rows with that
            /// CacheTagId.
            /// </summary>
            internal void ConfigureCacheEntryTag25(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag25", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag25_AppCacheEntries25_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag25_AppCacheTags25_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Has the same shape as the method for 25. Every constraint name and principal table
            /// here uses the suffix 26, so the links only point at the entry and tag tables of set
            /// 26.
            /// </summary>
            internal void ConfigureCacheEntryTag26(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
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
            }

            /// <summary>
            /// Has the same shape as the method for 25, with suffix 27. The principal tables
            /// AppCacheEntries27 and AppCacheTags27 need an Id column for these keys to be created.
            /// </summary>
            internal void ConfigureCacheEntryTag27(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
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
            }

            /// <summary>
            /// Has the same shape as the method for 25, with suffix 28. Constraint names include
            /// the table number, so they stay distinct from those of tables 25 to 27.
            /// </summary>
            internal void ConfigureCacheEntryTag28(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag28", x => new { x.CacheEntryId, x.CacheTagId });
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
        }
    }
}
