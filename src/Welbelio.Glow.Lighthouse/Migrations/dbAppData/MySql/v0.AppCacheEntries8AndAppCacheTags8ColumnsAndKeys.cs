using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private static void CreateAppCacheEntriesTable2(
            CreateTableBuilder<OperationBuilderTuple3<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppCacheEntries8", entry => entry.Id);
            // Cascade means deleting a row in AppCaches8 also deletes its entries. AppCaches8 must
            // already exist when this key is created.
            table.ForeignKey(
                name: "FK_AppCacheEntries8_AppCaches8_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches8",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// The four columns are returned in a fixed order: an auto-increment bigint, a required
        /// bigint, then two nullable TEXT columns. Reordering changes which tuple slot each column
        /// lands in.
        /// </summary>
        private static BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppCacheEntryColumns(ColumnsBuilder table)
        {
            return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"));
        }

        private static void CreateAppCacheTagsTable3(
            CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppCacheTags8", tag => tag.Id);
            // As with entries, deleting a cache also deletes its tags.
            table.ForeignKey(
                name: "FK_AppCacheTags8_AppCaches8_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches8",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
