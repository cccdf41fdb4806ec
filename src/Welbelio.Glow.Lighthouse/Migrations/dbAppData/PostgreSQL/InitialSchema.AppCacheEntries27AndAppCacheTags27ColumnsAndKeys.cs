/*
 * Defines part of the initial PostgreSQL schema migration: the primary and foreign keys of the
 * AppCacheEntries27 and AppCacheTags27 tables, and one set of four columns. The column method
 * returns its builders as a four-member tuple whose type matches the one the AppCacheTags27 key
 * method takes.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL; 

/// <inheritdoc />
public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal void CreateAppCacheEntriesTable4(
            CreateTableBuilder<OperationBuilderTuple3<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
        {
            // The key lambdas select the Id and CacheId column builders from the table's column
            // tuple.
            table.PrimaryKey("PK_AppCacheEntries27", x => x.Id);
            // Deleting a row in AppCaches27 makes PostgreSQL delete every entry row whose CacheId
            // points at it.
            table.ForeignKey(
                name: "FK_AppCacheEntries27_AppCaches27_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches27",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        internal BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineAppCacheEntryColumns3(ColumnsBuilder table)
        {
            // With identity by default, PostgreSQL fills Id when an insert omits it but still
            // accepts an explicit value.
            var Id = table.Column<long>(type: "bigint", nullable: false)
                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
            var CacheId = table.Column<long>(type: "bigint", nullable: false);
            // Both text columns allow null and hold at most 16384 characters, a limit the column
            // type enforces on write.
            var TagValue = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
            var Tag = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);

            // The arguments go in the order Id, CacheId, TagValue, Tag.
            return new BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(Id, CacheId, TagValue, Tag);
        }

        internal void CreateAppCacheTagsTable4(
            CreateTableBuilder<BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppCacheTags27", x => x.Id);
            // As with the entries table, deleting a cache row cascades to its tag rows.
            table.ForeignKey(
                name: "FK_AppCacheTags27_AppCaches27_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches27",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
