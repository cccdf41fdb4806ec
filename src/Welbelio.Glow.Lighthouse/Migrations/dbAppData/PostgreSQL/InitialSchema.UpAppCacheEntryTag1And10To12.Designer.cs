#pragma warning disable 1591

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private void Up_19D(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(name: "AppCacheEntryTag1", columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            }, constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag1", x => new
                {
                    x.CacheEntryId,
                    x.CacheTagId
                });
                table.ForeignKey(name: "FK_AppCacheEntryTag1_AppCacheEntries1_CacheEntryId", column: x => x.CacheEntryId, principalTable: "AppCacheEntries1", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                table.ForeignKey(name: "FK_AppCacheEntryTag1_AppCacheTags1_CacheTagId", column: x => x.CacheTagId, principalTable: "AppCacheTags1", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            });
            migrationBuilder.CreateTable(name: "AppCacheEntryTag10", columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            }, constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag10", x => new
                {
                    x.CacheEntryId,
                    x.CacheTagId
                });
                table.ForeignKey(name: "FK_AppCacheEntryTag10_AppCacheEntries10_CacheEntryId", column: x => x.CacheEntryId, principalTable: "AppCacheEntries10", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                table.ForeignKey(name: "FK_AppCacheEntryTag10_AppCacheTags10_CacheTagId", column: x => x.CacheTagId, principalTable: "AppCacheTags10", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            });
            migrationBuilder.CreateTable(name: "AppCacheEntryTag11", columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            }, constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag11", x => new
                {
                    x.CacheEntryId,
                    x.CacheTagId
                });
                table.ForeignKey(name: "FK_AppCacheEntryTag11_AppCacheEntries11_CacheEntryId", column: x => x.CacheEntryId, principalTable: "AppCacheEntries11", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                table.ForeignKey(name: "FK_AppCacheEntryTag11_AppCacheTags11_CacheTagId", column: x => x.CacheTagId, principalTable: "AppCacheTags11", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            });
            migrationBuilder.CreateTable(name: "AppCacheEntryTag12", columns: table => new
            {
                CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                CacheTagId = table.Column<long>(type: "bigint", nullable: false)
            }, constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntryTag12", x => new
                {
                    x.CacheEntryId,
                    x.CacheTagId
                });
                table.ForeignKey(name: "FK_AppCacheEntryTag12_AppCacheEntries12_CacheEntryId", column: x => x.CacheEntryId, principalTable: "AppCacheEntries12", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                table.ForeignKey(name: "FK_AppCacheEntryTag12_AppCacheTags12_CacheTagId", column: x => x.CacheTagId, principalTable: "AppCacheTags12", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            });
        }
    }
}

#pragma warning restore 1591
