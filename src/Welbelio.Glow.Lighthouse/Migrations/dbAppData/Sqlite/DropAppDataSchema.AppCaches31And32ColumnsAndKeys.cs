/*
 * Supplies column and primary-key definitions for SQLite cache tables that an Entity Framework
 * Core migration creates. Each Build method declares seven columns on the given ColumnsBuilder and
 * packs their AddColumn builders into one CacheColumns tuple. That tuple type then parameterises
 * the CreateTableBuilder passed to a primary-key method. All three Build methods declare the same
 * column shape. The two key methods differ only in the constraint name they set, PK_AppCaches31 or
 * PK_AppCaches32.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using CacheColumns = OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal CacheColumns BuildCacheColumns3(ColumnsBuilder table)
            {
                // The Sqlite:Autoincrement annotation only takes effect when this INTEGER column
                // is the table's single primary key, which the key methods below set up. SQLite
                // then does not reuse the row ids of deleted rows.
                var id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                // SQLite does not enforce maxLength on TEXT columns, so the database itself
                // accepts values longer than 1024 or 4096.
                var text1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var text2 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var optionalNumber = table.Column<long>(type: "INTEGER", nullable: true);
                var text3 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var text4 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                // This is mapped as int but stored as SQLite INTEGER. Because nullable is false
                // the column is NOT NULL, so inserts must supply a value.
                var number = table.Column<int>(type: "INTEGER", nullable: false);
                // The arguments are positional and all share the AddColumn builder type. Swapping
                // two of them still compiles but changes which column each tuple slot holds.
                return new CacheColumns(id, text1, text2, optionalNumber, text3, text4, number);
            }

            internal void AddCachePrimaryKey(CreateTableBuilder<CacheColumns> table)
            {
                // Keys the table on the column that x.Id selects. PK_AppCaches31 becomes the
                // constraint name in the generated CREATE TABLE.
                table.PrimaryKey("PK_AppCaches31", x => x.Id);
            }

            internal CacheColumns BuildCacheColumnsForSecondTable(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                var text1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var text2 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var optionalNumber = table.Column<long>(type: "INTEGER", nullable: true);
                var text3 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var text4 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var number = table.Column<int>(type: "INTEGER", nullable: false);
                return new CacheColumns(id, text1, text2, optionalNumber, text3, text4, number);
            }

            internal void AddSecondCachePrimaryKey(CreateTableBuilder<CacheColumns> table)
            {
                // This matches AddCachePrimaryKey except that the constraint is named
                // PK_AppCaches32.
                table.PrimaryKey("PK_AppCaches32", x => x.Id);
            }

            internal CacheColumns BuildCacheColumnsForThirdTable(ColumnsBuilder table)
            {
                // This declares the same seven columns in the same order as the other builders, so
                // the tuple slots line up identically across tables.
                var id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                var text1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var text2 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var optionalNumber = table.Column<long>(type: "INTEGER", nullable: true);
                var text3 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var text4 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var number = table.Column<int>(type: "INTEGER", nullable: false);
                return new CacheColumns(id, text1, text2, optionalNumber, text3, text4, number);
            }
        }
    }
}
