/*
 * Creates and removes two SQL Server cache tables as one step of a migration. Up_53 creates
 * AppCacheEntries4 and AppCacheTags4, each keyed by an identity Id that starts at 1 and steps by
 * 1, and Down_53 drops them again. Both tables point at AppCaches4 through CacheId, so that table
 * must already exist when Up_53 runs.
 */
#nullable enable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_53(MigrationBuilder migrationBuilder)
        {
            // Each entry row requires both Key and Value, unlike the tag rows below, where Key and
            // Tag may be null.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries4",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false, comment: "The unique identifier for the entry")
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false, comment: "The unique identifier for the cache"),
                    Key = table.Column<string>(type: "nvarchar(max)", nullable: false, comment: "The key to the cache value"),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false, comment: "the cached value")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntries4", x => x.Id);
                    // Cascade delete means removing a row from AppCaches4 also removes all of its
                    // entries, so no entry outlives its cache.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries4_AppCaches4_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                },
                comment: "Represents a single entry in a cache");

            // Tag columns carry no database comments, and a tag row may store a null Key or Tag.
            migrationBuilder.CreateTable(
                name: "AppCacheTags4",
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
                    table.PrimaryKey("PK_AppCacheTags4", x => x.Id);
                    // This uses the same cascade rule as the entries, so deleting a cache also
                    // deletes every tag it holds.
                    table.ForeignKey(
                        name: "FK_AppCacheTags4_AppCaches4_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                },
                comment: "Represents a single tag inside a cache");
        }

        /// <inheritdoc />
        private void Down_53(MigrationBuilder migrationBuilder)
        {
            // Neither table references the other, so the two drops can run in either order, and
            // AppCaches4 itself is left in place.
            migrationBuilder.DropTable(
                name: "AppCacheEntries4");

            migrationBuilder.DropTable(
                name: "AppCacheTags4");
        }
    }
}
