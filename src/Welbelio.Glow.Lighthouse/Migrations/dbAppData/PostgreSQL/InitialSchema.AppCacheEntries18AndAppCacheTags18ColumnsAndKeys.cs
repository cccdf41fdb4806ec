/*
 * Supplies parts of an EF Core create-table migration for two PostgreSQL tables that hang off
 * AppCaches18. The two Create methods are constraint callbacks: each makes Id the primary key and
 * links CacheId to AppCaches18.Id with cascade delete, so AppCaches18 must already exist when
 * either table is created. DefineAppCacheEntryColumns2 builds a four-column set whose type matches
 * the one CreateAppCacheTags accepts.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateAppCacheEntries(CreateTableBuilder<OperationBuilderTuple3<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheEntries18", x => x.Id);
                // Cascade delete means removing an AppCaches18 row also removes every row here
                // whose CacheId points at it.
                table.ForeignKey(
                    name: "FK_AppCacheEntries18_AppCaches18_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineAppCacheEntryColumns2(ColumnsBuilder table)
            {
                // The first column is a bigint identity generated by default, so inserts may still
                // supply their own value. The second is a required bigint.
                return new BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateAppCacheTags(CreateTableBuilder<BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags18", x => x.Id);
                // Same cascade rule as the entries table, under its own constraint name.
                table.ForeignKey(
                    name: "FK_AppCacheTags18_AppCaches18_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
