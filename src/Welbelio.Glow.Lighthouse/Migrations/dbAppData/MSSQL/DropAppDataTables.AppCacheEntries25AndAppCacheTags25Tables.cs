/*
 * Adds to the partial DropAppDataTables migration a private step pair that creates, and removes
 * again, the SQL Server tables AppCacheEntries25 and AppCacheTags25. Up_43 builds both tables,
 * each keyed by an identity Id and linked through CacheId to AppCaches25.Id, so AppCaches25 must
 * already exist when it runs. Down_43 drops the two tables and so reverses Up_43.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_43(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column seeded at 1 with step 1. Because the type is given
            // explicitly as nvarchar(max), the text columns with maxLength 16384 are still created
            // as nvarchar(max). ExpiresHeader, ContentDisposition and ContentType accept NULL;
            // every other column is required.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries25",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                    Body = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ExpiresHeader = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    Etag = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                    MaxAge = table.Column<long>(type: "bigint", nullable: false),
                    DateHeader = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                    HeadersSerialized = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    StatusCode = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                    ContentDisposition = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    ContentType = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntries25", x => x.Id);
                    // Cascade delete means removing a row from AppCaches25 also removes every
                    // entry whose CacheId points to it.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries25_AppCaches25_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheTags25",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    Tag = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags25", x => x.Id);
                    // The tag rows follow the same rule: deleting a cache in AppCaches25 deletes
                    // its tags. Value and Tag both allow NULL.
                    table.ForeignKey(
                        name: "FK_AppCacheTags25_AppCaches25_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        private void Down_43(MigrationBuilder migrationBuilder)
        {
            // Neither table references the other, only AppCaches25, so the two drops can run in
            // either order.
            migrationBuilder.DropTable(
                name: "AppCacheEntries25");

            migrationBuilder.DropTable(
                name: "AppCacheTags25");
        }
    }
}
