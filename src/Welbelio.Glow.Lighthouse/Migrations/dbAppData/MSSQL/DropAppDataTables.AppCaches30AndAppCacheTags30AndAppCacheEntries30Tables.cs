/*
 * Defines part of a Entity Framework Core migration that builds, and can remove, a three-table SQL
 * Server cache store made of AppCaches30 rows and the tag and entry rows owned by each of them.
 * Up_45 creates the parent table first, then the two child tables that reference it, then the
 * indexes. Down_45 reverses this by dropping the children before the parent. Both are private
 * members of the partial DropAppDataTables class.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_45( MigrationBuilder migrationBuilder )
        {
            // Created first because both later tables declare foreign keys to it. Its Id is an
            // identity column (seed 1, step 1), so SQL Server assigns it on insert.
            migrationBuilder.CreateTable(
                name: "AppCaches30",
                columns: table => new {
                    Id = table.Column<long>( type: "bigint", nullable: false )
                        .Annotation( "SqlServer:Identity", "1, 1" ),
                    CreationDate = table.Column<long>(type: "bigint", nullable: false),
                    ExpirationDate = table.Column<long>(type: "bigint", nullable: false),
                    Metadata = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    Content = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                },
                constraints: table =>
                {
                    table.PrimaryKey( "PK_AppCaches30", x => x.Id );
                } );

            migrationBuilder.CreateTable(
                name: "AppCacheTags30",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false )
                        .Annotation( "SqlServer:Identity", "1, 1" ),
                    CacheId = table.Column<long>(type: "bigint", nullable: false ),
                    Tag = table.Column<string>(type: "nvarchar(450)", maxLength: 450, nullable: true),
                    Content = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags30", x => x.Id);
                    // Cascade delete means deleting one AppCaches30 row also deletes every tag row
                    // pointing at it.
                    table.ForeignKey(
                        name: "FK_AppCacheTags30_AppCaches30_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade );
                } );

            // Unlike the other two tables, Id here has no identity annotation, so SQL Server does
            // not generate it and each insert must supply its own value.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries30",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false ),
                    CacheId = table.Column<long>(type: "bigint", nullable: false ),
                    Key = table.Column<string>(type: "varchar(255)", maxLength: 256, nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 50000, nullable: false),
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntries30", x => x.Id);
                    // Same cascade rule as the tags: removing a cache row removes all of its
                    // entries.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries30_AppCaches30_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                } );

            // SQL Server does not index foreign key columns on its own, so this index lets lookups
            // and cascade deletes find entries by CacheId without scanning the table.
            migrationBuilder.CreateIndex(
                name: "IX_AppCacheEntries30_CacheId",
                table: "AppCacheEntries30",
                column: "CacheId" );

            // Key is varchar(255), at most 255 bytes, which stays under SQL Server's 900-byte
            // index key limit.
            migrationBuilder.CreateIndex(
                name: "IX_AppCacheEntries30_Key",
                table: "AppCacheEntries30",
                column: "Key" );

            migrationBuilder.CreateIndex(
                name: "IX_AppCacheTags30_CacheId",
                table: "AppCacheTags30",
                column: "CacheId" );

            // Tag is nvarchar(450) (900 bytes): SQL Server cannot use an nvarchar(max) column as an
            // index key.
            migrationBuilder.CreateIndex(
                name: "IX_AppCacheTags30_Tag",
                table: "AppCacheTags30",
                column: "Tag" );

            // Lets queries that filter or sort caches by ExpirationDate use an index seek.
            migrationBuilder.CreateIndex(
                name: "IX_AppCaches30_ExpirationDate",
                table: "AppCaches30",
                column: "ExpirationDate");
        }

        /// <inheritdoc />
        private void Down_45( MigrationBuilder migrationBuilder )
        {
            // The child tables are dropped first because their foreign keys would stop AppCaches30
            // from being dropped while they still exist.
            migrationBuilder.DropTable(
                name: "AppCacheEntries30");

            migrationBuilder.DropTable(
                name: "AppCacheTags30");

            migrationBuilder.DropTable(
                name: "AppCaches30");
        }
    }
}
