/*
 * Configures the link tables between cache entries and cache tags, in four numbered copies from 45
 * to 48. Each method takes a table builder whose columns are typed by EntryTagColumns. It adds a
 * composite primary key and two cascading foreign keys that point to the entries and tags tables
 * with the same number.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using EntryTagColumns = global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            /// <summary>
            /// Expects a builder that already has CacheEntryId and CacheTagId columns, and
            /// AppCacheEntries45 and AppCacheTags45 must exist when the generated SQL runs.
            /// </summary>
            internal void ConfigureAppCacheEntryTag45(CreateTableBuilder<EntryTagColumns> table)
            {
                // The key spans both columns, so an entry can carry a given tag only once, while
                // either column alone may repeat.
                table.PrimaryKey("PK_AppCacheEntryTag45", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                // Deleting an entry row also deletes its tag links.
                table.ForeignKey("FK_AppCacheEntryTag45_AppCacheEntries45_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries45", "Id", onDelete: ReferentialAction.Cascade);
                // Deleting a tag row likewise deletes every link to it.
                table.ForeignKey("FK_AppCacheEntryTag45_AppCacheTags45_CacheTagId", x => x.CacheTagId, "AppCacheTags45", "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as the 45 version, bound to the 46 tables.
            /// </summary>
            internal void ConfigureAppCacheEntryTag46(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag46", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey("FK_AppCacheEntryTag46_AppCacheEntries46_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries46", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag46_AppCacheTags46_CacheTagId", x => x.CacheTagId, "AppCacheTags46", "Id", onDelete: ReferentialAction.Cascade);
            }

            internal void ConfigureAppCacheEntryTag47(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag47", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey("FK_AppCacheEntryTag47_AppCacheEntries47_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries47", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag47_AppCacheTags47_CacheTagId", x => x.CacheTagId, "AppCacheTags47", "Id", onDelete: ReferentialAction.Cascade);
            }

            internal void ConfigureAppCacheEntryTag48(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag48", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                // Constraint names must be unique in the database, so each copy keeps its own
                // number in every name.
                table.ForeignKey("FK_AppCacheEntryTag48_AppCacheEntries48_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries48", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag48_AppCacheTags48_CacheTagId", x => x.CacheTagId, "AppCacheTags48", "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
