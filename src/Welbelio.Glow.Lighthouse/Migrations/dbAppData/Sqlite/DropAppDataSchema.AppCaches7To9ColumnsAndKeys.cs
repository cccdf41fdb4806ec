/*
 * Defines the column sets and primary keys of the AppCaches7, AppCaches8 and AppCaches9 tables for
 * a SQLite Entity Framework Core migration. Each Build method turns a ColumnsBuilder into a
 * seven-column tuple. Each Configure method takes the table builder typed by that tuple and sets
 * the table's primary key on the tuple's Id member.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using CacheColumns = global::OperationBuilderTuple<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Serves as the constraints step for the AppCaches7 table, keyed solely on Id.
            /// </summary>
            internal void ConfigureAppCache7Table(CreateTableBuilder<CacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches7", x => x.Id);
            }

            internal CacheColumns BuildAppCache7Columns(ColumnsBuilder table)
            {
                // Tuple positions fix column order: a required autoincrementing INTEGER first,
                // then text columns capped at 1024 or 4096, a nullable long, and a required int
                // last. SQLite accepts AUTOINCREMENT only on an INTEGER PRIMARY KEY column.
                return new CacheColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false));
            }

            internal void ConfigureAppCache8Table(CreateTableBuilder<CacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches8", x => x.Id);
            }

            /// <summary>
            /// AppCaches8 has the same column shape as AppCaches7, position for position.
            /// </summary>
            internal CacheColumns BuildAppCache8Columns(ColumnsBuilder table)
            {
                return new CacheColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false));
            }

            internal void ConfigureAppCache9Table(CreateTableBuilder<CacheColumns> table)
            {
                // The key name carries the table number, matching its table.
                table.PrimaryKey("PK_AppCaches9", x => x.Id);
            }
        }
    }
}
