/*
 * Supplies parts of an Entity Framework Core migration for SQL Server. One method builds four
 * column definitions for a table. Two others add a primary key and a cascading foreign key to
 * AppCaches8, for AppCacheEntries8 and AppCacheTags8. The key methods take a CreateTableBuilder,
 * so they are called from the constraints callback of CreateTable, which runs after the columns
 * are defined. Their lambdas select the Id and CacheId members of the column tuple.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddAppCacheEntriesKeys2(CreateTableBuilder<OperationBuilderTuple3<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheEntries8", x => x.Id);
                // With Cascade, deleting an AppCaches8 row also deletes every entry row whose
                // CacheId holds that Id.
                table.ForeignKey(
                    name: "FK_AppCacheEntries8_AppCaches8_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineAppCacheEntriesColumns(ColumnsBuilder table)
            {
                return new BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Takes the same four-column tuple type that DefineAppCacheEntriesColumns returns.
            /// </summary>
            internal void AddAppCacheTagsKeys3(CreateTableBuilder<BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags8", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppCacheTags8_AppCaches8_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
