/*
 * Builds part of a SQL Server cache schema. The migration step creates the AppCacheTags16 table,
 * whose rows each point to a row of AppCaches16. A nested helper adds the primary key and the
 * owning-cache foreign key to an AppCacheEntries16 table builder. Both foreign keys need
 * AppCaches16 to exist when they are created.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_dbAppData_Schema_MSSQL(MigrationBuilder migrationBuilder)
        {
            // The Identity annotation with seed 1 and increment 1 makes SQL Server fill Id as 1,
            // 2, 3 on insert, so inserts leave Id out.
            migrationBuilder.CreateTable(
                name: "AppCacheTags16",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    Etag = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags16", x => x.Id);
                    // With cascade, deleting an AppCaches16 row also deletes its tag rows.
                    table.ForeignKey(
                        name: "FK_AppCacheTags16_AppCaches16_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// This only adds constraints. The lambdas pick Id and CacheId from the builder's
            /// columns, so the table passed in must define both.
            /// </summary>
            internal void BuildAppCacheEntriesKeys(CreateTableBuilder<OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheEntries16", x => x.Id);
                // As with tags, deleting an AppCaches16 row removes its entries.
                table.ForeignKey(
                    name: "FK_AppCacheEntries16_AppCaches16_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
