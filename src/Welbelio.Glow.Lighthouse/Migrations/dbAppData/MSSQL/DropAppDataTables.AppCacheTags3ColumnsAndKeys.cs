/*
 * Supplies the SQL Server column and key definitions used when the DropAppDataTables migration
 * builds its cache tables. Each column method takes the migration's ColumnsBuilder and returns a
 * typed tuple of AddColumnOperation builders in a fixed order, so the result can be passed as the
 * column lambda of CreateTable. AddCacheTagKeys takes a CreateTableBuilder over the same tuple
 * type that BuildCacheColumns7 returns, so it can serve as the constraints step for a table built
 * from those four columns.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds four columns in this order: an identity bigint, a non-null bigint, and two
            /// nullable nvarchar(max) strings; reordering the arguments changes which tuple slot
            /// each column fills.
            /// </summary>
            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildCacheColumns7(ColumnsBuilder table)
            {
                // Identity "1, 1" means seed 1 and step 1, so SQL Server numbers new rows 1, 2, 3
                // and so on; the explicit nvarchar(max) type sets the stored type, while maxLength
                // 16384 is passed along as well.
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// The foreign key is emitted with the table, so AppCaches3 must already exist at that
            /// point in the migration.
            /// </summary>
            internal void AddCacheTagKeys(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags3", x => x.Id);
                // With cascade, deleting an AppCaches3 row also deletes every AppCacheTags3 row
                // whose CacheId holds that row's Id.
                table.ForeignKey(
                    name: "FK_AppCacheTags3_AppCaches3_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds sixteen columns in a fixed order: an identity bigint first, then a mix of
            /// required and nullable numbers, a nullable nvarchar(max) and varbinary(max) pair each
            /// passed maxLength 16777216, and two required datetime2 values last.
            /// </summary>
            internal OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildCacheTagColumns2(ColumnsBuilder table)
            {
                return new OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<System.DateTime>(type: "datetime2", nullable: false),
                    table.Column<System.DateTime>(type: "datetime2", nullable: false));
            }
        }
    }
}
