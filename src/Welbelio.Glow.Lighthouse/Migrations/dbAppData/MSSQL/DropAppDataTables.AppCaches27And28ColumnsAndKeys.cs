/*
 * Supplies the column and primary-key definitions for SQL Server tables named AppCaches27 and
 * AppCaches28, plus a third column set of the same shape. Each Build method turns a ColumnsBuilder
 * into a seven-entry AppCacheColumns tuple. Each AddPrimaryKey method takes the CreateTableBuilder
 * typed by that tuple, so a column builder's result is what the matching key method works on. The
 * three column sets are identical, so changing one table's shape means editing each method that
 * should follow it.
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

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal AppCacheColumns BuildAppCaches27Columns(ColumnsBuilder table)
            {
                // The argument order fixes the tuple's slots: an identity bigint, a nullable
                // nvarchar(1024), a nullable nvarchar(max) with a model length of 4096, a nullable
                // bigint, two nullable nvarchar(1024) columns and a non-null int. The identity
                // annotation "1, 1" means seed 1 and increment 1, so SQL Server assigns 1, 2, 3
                // and so on to new rows.
                return new AppCacheColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "int", nullable: false));
            }

            internal void AddAppCaches27PrimaryKey(CreateTableBuilder<AppCacheColumns> table)
            {
                // The key selector reads the tuple's Id member, so it relies on the tuple type
                // exposing a slot by that name. Any later operation on this key must use the name
                // PK_AppCaches27.
                table.PrimaryKey("PK_AppCaches27", x => x.Id);
            }

            internal AppCacheColumns BuildAppCaches28Columns(ColumnsBuilder table)
            {
                // Same seven columns, types and nullability as BuildAppCaches27Columns, so both
                // tables share one tuple type and one shape of constraints builder.
                return new AppCacheColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "int", nullable: false));
            }

            internal void AddAppCaches28PrimaryKey(CreateTableBuilder<AppCacheColumns> table)
            {
                // Mirrors AddAppCaches27PrimaryKey with its own constraint name, since SQL Server
                // needs constraint names to be unique within a schema.
                table.PrimaryKey("PK_AppCaches28", x => x.Id);
            }

            internal AppCacheColumns BuildAppCacheColumnsThird(ColumnsBuilder table)
            {
                // A third copy of the same column set; nothing here ties it to a table name or
                // key, so the caller decides which table it defines.
                return new AppCacheColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "int", nullable: false));
            }
        }
    }
}
