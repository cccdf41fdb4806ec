using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class AddAppJobTags : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            internal void ConfigureCacheEntryTag29(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag29", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey("FK_AppCacheEntryTag29_AppCacheEntries29_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries29", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag29_AppCacheTags29_CacheTagId", x => x.CacheTagId, "AppCacheTags29", "Id", onDelete: ReferentialAction.Cascade);
            }

            internal void ConfigureCacheEntryTag30(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag30", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey("FK_AppCacheEntryTag30_AppCacheEntries30_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries30", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag30_AppCacheTags30_CacheTagId", x => x.CacheTagId, "AppCacheTags30", "Id", onDelete: ReferentialAction.Cascade);
            }

            internal void ConfigureCacheEntryTag31(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag31", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey("FK_AppCacheEntryTag31_AppCacheEntries31_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries31", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag31_AppCacheTags31_CacheTagId", x => x.CacheTagId, "AppCacheTags31", "Id", onDelete: ReferentialAction.Cascade);
            }

            internal void ConfigureCacheEntryTag32(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag32", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey("FK_AppCacheEntryTag32_AppCacheEntries32_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries32", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag32_AppCacheTags32_CacheTagId", x => x.CacheTagId, "AppCacheTags32", "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
