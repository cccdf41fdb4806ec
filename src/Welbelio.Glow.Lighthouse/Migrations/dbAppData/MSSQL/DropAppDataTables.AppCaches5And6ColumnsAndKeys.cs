/*
 * Declares the column and primary-key builders used when creating two or three identically shaped
 * cache tables with EF Core migrations on SQL Server. Each Build method receives the
 * ColumnsBuilder passed to a CreateTable columns callback and returns a seven-element CacheColumns
 * value. A primary-key method receives the CreateTableBuilder typed on that same CacheColumns, so
 * it can run only in the constraints callback of a table whose columns came from one of these
 * builders.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using CacheColumns = global::OperationBuilderTuple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds seven columns: a non-null bigint identity key, three nullable nvarchar(1024)
            /// strings, a nullable nvarchar(max) string, a nullable bigint and a non-null int. All
            /// seven CacheColumns type arguments are the same builder type, so reordering the
            /// arguments still compiles but changes which column sits in which tuple position.
            /// </summary>
            internal CacheColumns BuildFirstCacheColumns(ColumnsBuilder table)
            {
                // The "1, 1" identity annotation gives SQL Server a seed of 1 and an increment of
                // 1, so the first inserted row gets 1 and the next gets 2.
                return new CacheColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "int", nullable: false));
            }

            /// <summary>
            /// Must be passed as the constraints callback of the CreateTable call that used
            /// BuildFirstCacheColumns, because the key selector reads from that table's
            /// CacheColumns.
            /// </summary>
            internal void CreateFirstCachePrimaryKey(CreateTableBuilder<CacheColumns> table)
            {
                // The constraint name is written literally, so it has to match the name used
                // wherever this key is dropped or renamed.
                table.PrimaryKey("PK_AppCaches5", x => x.Id);
            }

            /// <summary>
            /// Its column list is the same as BuildFirstCacheColumns, including the nvarchar(max)
            /// column that also carries a 4096 maxLength, so changing one table's schema means
            /// editing each copy separately.
            /// </summary>
            internal CacheColumns BuildSecondCacheColumns(ColumnsBuilder table)
            {
                return new CacheColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "int", nullable: false));
            }

            /// <summary>
            /// Pairs with BuildSecondCacheColumns in the same way that CreateFirstCachePrimaryKey
            /// pairs with the first builder.
            /// </summary>
            internal void CreateSecondCachePrimaryKey(CreateTableBuilder<CacheColumns> table)
            {
                // Uses the same key selector as the first table, under its own constraint name.
                table.PrimaryKey("PK_AppCaches6", x => x.Id);
            }

            /// <summary>
            /// Produces a third, identical set of seven columns for another table of the same
            /// shape.
            /// </summary>
            internal CacheColumns BuildThirdCacheColumns(ColumnsBuilder table)
            {
                return new CacheColumns(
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
