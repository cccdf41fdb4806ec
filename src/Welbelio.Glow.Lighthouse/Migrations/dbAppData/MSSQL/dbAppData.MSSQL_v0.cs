/*
 * Builds the SQL Server schema for two child tables of AppCaches14, cache entries and cache tags,
 * through a private helper on the partial migration class. Both tables get a bigint identity key
 * and a CacheId foreign key to AppCaches14.Id, so AppCaches14 must already exist when this runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_dbAppData_MSSQL_v0(MigrationBuilder migrationBuilder)
        {
            // Identity "1, 1" means seed 1 and step 1, so the first inserted row gets Id 1, the
            // next 2. An insert that leaves CacheId out gets 0, which the foreign key accepts only
            // if AppCaches14 holds a row with Id 0.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries14",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false, defaultValue: 0L),
                    ValueTypeName = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false).Annotation("Relational:ColumnType", "nvarchar(16384)"),
                    ValueBinary = table.Column<byte[]>(type: "nvarchar(max)", maxLength: 16384, nullable: false).Annotation("Relational:ColumnType", "nvarchar(16384)")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntries14", x => x.Id);
                    // Cascade means deleting a cache row in AppCaches14 also deletes every entry
                    // row that points to it.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries14_AppCaches14_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unlike entries, CacheId here has no default, and Key and Tag may be null.
            migrationBuilder.CreateTable(
                name: "AppCacheTags14",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    Tag = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags14", x => x.Id);
                    // Tags are removed along with their cache, as entries are.
                    table.ForeignKey(
                        name: "FK_AppCacheTags14_AppCaches14_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
