/*
 * Configures the keys of four link tables, AppCacheEntryTag25 through AppCacheEntryTag28, each
 * joining the cache-entries table and the tags table that carry the same number. Each method gets
 * a table builder whose columns include CacheEntryId and CacheTagId. It sets a composite primary
 * key over that pair and adds one cascading foreign key per column. The four methods differ only
 * in the number inside the constraint and table names.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            /// <summary>
            /// Shared instance so callers can reach these instance methods without building a new
            /// object.
            /// </summary>
            public static readonly AppJobTagTableBuilders Instance = new();

            internal void CreateEntryTagTable25(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The key is CacheEntryId followed by CacheTagId, so a given entry and tag can be
                // linked at most once, and the key's index leads with the entry column.
                table.PrimaryKey("PK_AppCacheEntryTag25", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
                // Cascade means that deleting a row in AppCacheEntries25 also removes its link
                // rows here. The next line does the same for a deleted tag.
                table.ForeignKey("FK_AppCacheEntryTag25_AppCacheEntries25_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries25", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag25_AppCacheTags25_CacheTagId", x => x.CacheTagId, "AppCacheTags25", "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as table 25, with every name using 26. The referenced tables must exist
            /// when these keys are applied.
            /// </summary>
            internal void CreateEntryTagTable26(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag26", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey("FK_AppCacheEntryTag26_AppCacheEntries26_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries26", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag26_AppCacheTags26_CacheTagId", x => x.CacheTagId, "AppCacheTags26", "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same pattern as the methods above, numbered 27.
            /// </summary>
            internal void CreateEntryTagTable27(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag27", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey("FK_AppCacheEntryTag27_AppCacheEntries27_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries27", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag27_AppCacheTags27_CacheTagId", x => x.CacheTagId, "AppCacheTags27", "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same pattern again, numbered 28. The last number is kept consistent across the key
            /// and both constraint names.
            /// </summary>
            internal void CreateEntryTagTable28(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag28", x => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey("FK_AppCacheEntryTag28_AppCacheEntries28_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries28", "Id", onDelete: ReferentialAction.Cascade);
                // Links each tag column to AppCacheTags28.Id, so removing a tag clears its entry
                // links.
                table.ForeignKey("FK_AppCacheEntryTag28_AppCacheTags28_CacheTagId", x => x.CacheTagId, "AppCacheTags28", "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
