#pragma warning disable CS1591

using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        #pragma warning restore CS1591
        
        /// <inheritdoc />
        private void Up_10D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag32",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag32", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag32_AppCacheEntries32_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag32_AppCacheTags32_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag33",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag33", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag33_AppCacheEntries33_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag33_AppCacheTags33_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag34",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag34", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag34_AppCacheEntries34_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag34_AppCacheTags34_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheEntryTag35",
                columns: table => new
                {
                    CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
                    CacheTagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntryTag35", x => new { x.CacheEntryId, x.CacheTagId });
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag35_AppCacheEntries35_CacheEntryId",
                        column: x => x.CacheEntryId,
                        principalTable: "AppCacheEntries35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppCacheEntryTag35_AppCacheTags35_CacheTagId",
                        column: x => x.CacheTagId,
                        principalTable: "AppCacheTags35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
