/*
 * Describes the SQLite table shapes for AppCaches15, AppCaches16 and AppCaches17 within the
 * DropAppDataSchema migration. Each Build method returns a seven-column AppCacheColumns tuple for
 * a CreateTable columns callback. The matching Configure method then receives a CreateTableBuilder
 * typed to that same tuple in the constraints callback, which lets the key lambda pick a column by
 * member. The AppCaches15 and AppCaches16 definitions are identical apart from the key name.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AppCacheColumns = global::OperationBuilderTuple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Declares a single-column primary key on the tuple's Id member, named PK_AppCaches15,
            /// once the AppCaches15 columns are built.
            /// </summary>
            internal void ConfigureAppCache15Constraints(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches15", x => x.Id);
            }

            /// <summary>
            /// Builds seven columns in a fixed order: a non-null autoincrementing long, nullable
            /// TEXT limited to 1024, nullable TEXT limited to 4096, a nullable long, two more
            /// nullable TEXT columns limited to 1024, and a non-null int. Both long and int map to
            /// SQLite INTEGER.
            /// </summary>
            internal AppCacheColumns BuildAppCache15Columns(ColumnsBuilder table)
            {
                // SQLite accepts AUTOINCREMENT only on an INTEGER PRIMARY KEY column, so the
                // annotated first column has to be the one the constraint method keys on.
                return new AppCacheColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false));
            }

            /// <summary>
            /// Same single-column key as for AppCaches15, under the name PK_AppCaches16.
            /// </summary>
            internal void ConfigureAppCache16Constraints(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches16", x => x.Id);
            }

            /// <summary>
            /// Matches BuildAppCache15Columns column for column, so a change to one table's shape
            /// must be repeated here by hand.
            /// </summary>
            internal AppCacheColumns BuildAppCache16Columns(ColumnsBuilder table)
            {
                return new AppCacheColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false));
            }

            /// <summary>
            /// Uses the same AppCacheColumns tuple type, so the AppCaches17 columns callback must
            /// return that seven-column shape for this key lambda to compile.
            /// </summary>
            internal void ConfigureAppCache17Constraints(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches17", x => x.Id);
            }
        }
    }
}
