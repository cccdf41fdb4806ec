/*
 * Helpers for an Entity Framework Core migration that targets SQLite. One method declares the
 * cache-entry columns and returns their builders as a tuple. The other two add primary and foreign
 * keys to the cache-entry and cache-tag tables. The key lambdas pick columns such as Id and
 * CacheId from a tuple of column builders, so the columns must be declared before these methods
 * run.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildAppCacheEntriesTable2(
                CreateTableBuilder<OperationBuilderTuple3<
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Keying on Id goes with the Sqlite:Autoincrement annotation on that column, so
                // SQLite creates it as an INTEGER PRIMARY KEY AUTOINCREMENT rowid.
                table.PrimaryKey("PK_AppCacheEntries29", x => x.Id);
                // Because of Cascade, deleting a row in AppCaches29 also deletes every entry whose
                // CacheId points at it.
                table.ForeignKey(
                    name: "FK_AppCacheEntries29_AppCaches29_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppCacheEntryColumns(ColumnsBuilder table)
            {
                // AUTOINCREMENT stops SQLite from reusing the ids of deleted rows.
                var id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                var cacheId = table.Column<long>(type: "INTEGER", nullable: false);
                // SQLite does not enforce declared text lengths, so the 16384 limit lives only in
                // the model.
                var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
                var secondText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, cacheId, firstText, secondText);
            }

            internal void BuildAppCacheTagsTable2(
                CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags29", x => x.Id);
                // Tags follow the same cascade rule as entries and are deleted along with their
                // parent cache row.
                table.ForeignKey(
                    name: "FK_AppCacheTags29_AppCaches29_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
