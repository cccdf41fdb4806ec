/*
 * Supplies column and key definitions for two SQLite tables in an Entity Framework Core migration:
 * a four-column tag table and a sixteen-column cache table. The helpers return builder tuples,
 * which the migration's create-table calls can use as their column sets. The constraint helper
 * takes a builder typed on the tag tuple, so the columns must be defined before the keys that
 * point at them.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Defines the tag columns in order: an auto-incrementing integer key, a required
            /// integer, and two optional text columns capped at 16384 characters.
            /// </summary>
            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineTagKeyColumns(ColumnsBuilder table)
            {
                // The max length is kept in the model, but SQLite does not enforce a length limit
                // on TEXT columns.
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void AddTagConstraints3(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The Id selected here must be the auto-incrementing column from the tag
                // definition, so that SQLite generates the key values.
                table.PrimaryKey("PK_AppCacheTags37", x => x.Id);
                // With cascade delete, removing an AppCaches37 row also deletes its tag rows.
                table.ForeignKey(
                    "FK_AppCacheTags37_AppCaches37_CacheId",
                    x => x.CacheId,
                    "AppCaches37",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Defines sixteen cache columns, including large text and BLOB payloads capped at
            /// 16777216, several optional integers, and two required DateTime columns.
            /// </summary>
            internal OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppCacheColumns3(ColumnsBuilder table)
            {
                // The tuple order must match the order the positional arguments are passed in.
                return new OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<DateTime>(type: "TEXT", nullable: false),
                    table.Column<DateTime>(type: "TEXT", nullable: false));
            }
        }
    }
}
