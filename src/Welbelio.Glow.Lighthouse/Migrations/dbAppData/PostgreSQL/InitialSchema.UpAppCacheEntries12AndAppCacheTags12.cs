/*
 * Creates two PostgreSQL child tables of AppCaches12, one for cache entries and one for cache
 * tags, as one private step of the partial InitialSchema migration. Each row links to its parent
 * cache through CacheId, so AppCaches12 must already exist when this step runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private void Up_30(MigrationBuilder migrationBuilder)
        {
            // Id is an identity-by-default column, so PostgreSQL generates it unless an insert
            // supplies a value. Key and Value are required and each holds at most 16384
            // characters.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries12",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Key = table.Column<String>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    Value = table.Column<String>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    CacheId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheEntries12", x => x.Id);
                    // Cascade delete means removing an AppCaches12 row also removes every entry
                    // whose CacheId matches it.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries12_AppCaches12_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches12",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unlike the entries table, Tag and Value here accept null, with the same
            // 16384-character limit.
            migrationBuilder.CreateTable(
                name: "AppCacheTags12",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    Tag = table.Column<String>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    Value = table.Column<String>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags12", x => x.Id);
                    // Tags cascade too, so deleting a cache removes both its entries and its tags.
                    table.ForeignKey(
                        name: "FK_AppCacheTags12_AppCaches12_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches12",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
