/*
 * Defines the column layout and primary keys used when the initial PostgreSQL migration creates
 * the AppCaches tables. The create-table code calls DefineAppCache38Columns or
 * DefineAppCache39Columns to get the columns, then the matching Configure method to add the key.
 * Both define methods return the same seven-column tuple from one shared builder. The AppCaches4
 * key method takes the same tuple type.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;


#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppCacheColumns = OperationBuilderTuple<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureAppCache38Key(CreateTableBuilder<AppCacheColumns> table)
            {
                // The constraint name is stored in the database, so changing this string renames
                // the PostgreSQL constraint that later migrations would refer to by name.
                table.PrimaryKey("PK_AppCaches38", x => x.Id);
            }

            internal AppCacheColumns DefineAppCache38Columns(ColumnsBuilder table)
            {
                // Delegates to the shared layout, so any edit to DefineAppCacheColumns changes the
                // AppCaches38 and AppCaches39 tables together.
                return DefineAppCacheColumns(table);
            }

            internal void ConfigureAppCache39Key(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches39", x => x.Id);
            }

            internal AppCacheColumns DefineAppCache39Columns(ColumnsBuilder table)
            {
                return DefineAppCacheColumns(table);
            }

            internal void ConfigureAppCache4Key(CreateTableBuilder<AppCacheColumns> table)
            {
                // Takes the same tuple type, so its table must be built with the same seven
                // columns.
                table.PrimaryKey("PK_AppCaches4", x => x.Id);
            }

            private static AppCacheColumns DefineAppCacheColumns(ColumnsBuilder table)
            {
                // Argument order sets the tuple positions and the column order. The first bigint
                // is an identity column that PostgreSQL fills when an insert omits it but still
                // accepts explicit values.
                return new AppCacheColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "integer", nullable: false));
            }
        }
    }
}
