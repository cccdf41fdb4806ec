/*
 * Supplies parts of the initial PostgreSQL schema migration for two cache tables. One method
 * builds four column definitions, and two others give the entries and tags tables a primary key
 * and a foreign key to AppCaches32. Both key methods take a table builder typed by a tuple of
 * column builders, so they must be called from a CreateTable whose columns lambda produced that
 * exact tuple shape. The four-column method returns the tuple type that the tags method expects.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateAppCacheEntriesTable5(CreateTableBuilder<global::OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheEntries32", x => x.Id);
                // Cascade delete means removing an AppCaches32 row also deletes its entry rows in
                // the database, with no separate delete needed.
                table.ForeignKey(
                    name: "FK_AppCacheEntries32_AppCaches32_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal global::BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineCacheColumns4(ColumnsBuilder table)
            {
                // With identity by default, PostgreSQL generates the value when an insert leaves
                // it out, but still accepts one given explicitly.
                ColumnBuilder column1 = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                ColumnBuilder column2 = table.Column<long>(type: "bigint", nullable: false);
                // The maxLength matches the store type's length, so the model metadata and the
                // column definition agree; null is allowed.
                ColumnBuilder column3 = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                ColumnBuilder column4 = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                // The argument order fixes which builder each tuple member holds, so reordering
                // changes the tags table's column layout.
                return new global::BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(column1, column2, column3, column4);
            }

            internal void CreateAppCacheTagsTable5(CreateTableBuilder<global::BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags32", x => x.Id);
                // As with entries, deleting a cache row cascades to its tag rows.
                table.ForeignKey(
                    name: "FK_AppCacheTags32_AppCaches32_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
