/*
 * Supplies the column and key callbacks for SQLite create-table operations in the
 * DropAppDataSchema migration, in the shapes EF Core's CreateTable expects. DefineEntriesColumns
 * builds four columns and returns them as a tuple. The two key methods each add a primary key on
 * Id and a cascading foreign key from CacheId to AppCaches41.Id.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureEntriesKeys(CreateTableBuilder<OperationBuilderTuple3<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // The primary key PK_AppCacheEntries41 is taken from the Id member of the column
                // tuple.
                table.PrimaryKey("PK_AppCacheEntries41", x => x.Id);
                // With cascade, deleting an AppCaches41 row also deletes every entry whose CacheId
                // equals its Id.
                table.ForeignKey(
                    name: "FK_AppCacheEntries41_AppCaches41_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineEntriesColumns(ColumnsBuilder table)
            {
                // On SQLite this annotation emits AUTOINCREMENT, so ids of deleted rows are not
                // handed out again.
                var id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                var cacheId = table.Column<long>(type: "INTEGER", nullable: false);
                // SQLite does not enforce the 16384 maxLength on TEXT; it is kept as model
                // metadata only.
                var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
                var secondText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
                // EF Core names each column after the tuple property holding it, not after these
                // local variable names.
                return new BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(id, cacheId, firstText, secondText);
            }

            /// <summary>
            /// Accepts the same four-column tuple type that DefineEntriesColumns returns.
            /// </summary>
            internal void ConfigureTagsKeys(CreateTableBuilder<BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags41", x => x.Id);
                // Deleting an AppCaches41 row cascades to every tag row pointing at it through
                // CacheId.
                table.ForeignKey(
                    name: "FK_AppCacheTags41_AppCaches41_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
