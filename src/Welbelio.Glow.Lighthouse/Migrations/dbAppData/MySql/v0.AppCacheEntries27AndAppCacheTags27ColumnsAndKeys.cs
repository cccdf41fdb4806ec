using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        #pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

        #pragma warning restore CA1814 // Prefer jagged arrays over multidimensional

        private sealed partial class ColumnDefinitions
        {
            internal void BuildCacheEntriesTable5(CreateTableBuilder<OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheEntries27", x => x.Id);
                // Cascade: deleting a row from AppCaches27 also deletes its cache entries, so no
                // entry is left pointing at a missing cache.
                table.ForeignKey(
                    name: "FK_AppCacheEntries27_AppCaches27_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineCacheEntryColumns3(ColumnsBuilder table)
            {
                // MySQL assigns Id on insert through auto-increment, so inserts leave it unset.
                var idColumn = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                // Non-nullable and bound by the foreign key in BuildCacheEntriesTable5, so every
                // entry must belong to an existing cache.
                var cacheIdColumn = table.Column<long>(type: "bigint", nullable: false);
                // Nullable, so an entry may hold no text. utf8mb4 stores any Unicode character,
                // including four-byte ones.
                var firstTextColumn = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // Same type, length limit and charset as the first text field.
                var secondTextColumn = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(idColumn, cacheIdColumn, firstTextColumn, secondTextColumn);
            }

            internal void BuildCacheTagsTable5(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags27", x => x.Id);
                // Same cascade rule as the entries table: tags are removed together with their
                // owning cache.
                table.ForeignKey(
                    name: "FK_AppCacheTags27_AppCaches27_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
