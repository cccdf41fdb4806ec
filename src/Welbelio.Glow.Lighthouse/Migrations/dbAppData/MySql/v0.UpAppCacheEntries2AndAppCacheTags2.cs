using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_16(MigrationBuilder migrationBuilder)
        {
            // Key and value are required here, unlike in the tag table. The utf8mb4 annotation
            // sets the column charset even though unicode is false.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries2",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    _Key = table.Column<string>(type: "TEXT", unicode: false, maxLength: 16384, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    _Value = table.Column<string>(type: "TEXT", unicode: false, maxLength: 16384, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // Id is an auto-increment bigint that MySQL fills on insert.
                    table.PrimaryKey("PK_AppCacheEntries2", x => x.Id);
                    // AppCaches2 must already exist when this runs. Deleting a cache row also
                    // deletes its entries, so code that removes a cache need not clear them first.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries2_AppCaches2_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Tag and value may both be null, so a tag row can hold nothing but its cache link.
            migrationBuilder.CreateTable(
                name: "AppCacheTags2",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    _Tag = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    _Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags2", x => x.Id);
                    // Same cascade as for entries, so a cache's tags are removed along with it.
                    table.ForeignKey(
                        name: "FK_AppCacheTags2_AppCaches2_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
