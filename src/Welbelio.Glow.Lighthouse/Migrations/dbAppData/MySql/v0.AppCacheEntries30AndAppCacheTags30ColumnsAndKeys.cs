using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        /// <summary>
        /// Column and key definitions for the cache entry and cache tag tables. Both tables link to
        /// AppCaches30 by CacheId.
        /// </summary>
        private sealed partial class ColumnDefinitions
        {
            internal void BuildCacheEntriesTable6(CreateTableBuilder<OperationBuilderTuple3<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheEntries30", x => x.Id);
                // Cascade delete removes a cache's entries along with the cache. Without it, MySQL
                // would refuse to delete a cache that still has entries.
                table.ForeignKey(
                    name: "FK_AppCacheEntries30_AppCaches30_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The first column is auto-numbered by MySQL, so inserts can leave it out. The second
            /// column is required. The two text columns allow null and use utf8mb4, so four-byte
            /// Unicode characters are stored intact.
            /// </summary>
            internal BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineCacheEntryColumns5(ColumnsBuilder table)
            {
                return new BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void BuildCacheTagsTable6(CreateTableBuilder<BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags30", x => x.Id);
                // Tags follow the same rule as entries and are deleted with their parent cache.
                table.ForeignKey(
                    name: "FK_AppCacheTags30_AppCaches30_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
