/*
 * Creates the PostgreSQL tables AppCacheEntries6 and AppCacheTags6 as one step of the initial
 * schema. Each table has a generated bigint key and a CacheId foreign key to AppCaches6.
 * AppCaches6 must already exist when this runs, because both foreign keys are created together
 * with their tables.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

/// <inheritdoc />
public partial class InitialSchema : Migration
{
    /// <inheritdoc />
    private void Up_53(MigrationBuilder migrationBuilder)
    {
        // Id is GENERATED BY DEFAULT AS IDENTITY, so PostgreSQL supplies a value when an insert
        // omits it but still accepts an explicit one. Both expiration columns are non-null
        // bigints, while CacheTags and Parameters may be null and hold at most 16384 characters.
        migrationBuilder.CreateTable(
            name: "AppCacheEntries6",
            columns: table => new
            {
                Id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                CacheId = table.Column<long>(type: "bigint", nullable: false),
                AbsoluteExpirationRelativeToNow = table.Column<long>(type: "bigint", nullable: false),
                SlidingExpiration = table.Column<long>(type: "bigint", nullable: false),
                CacheTags = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                Parameters = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheEntries6", x => x.Id);
                // With cascade delete, removing a row from AppCaches6 also removes every entry
                // whose CacheId points to it.
                table.ForeignKey(
                    name: "FK_AppCacheEntries6_AppCaches6_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches6",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Same key and foreign-key shape as the entries table, holding nullable Tag and Value
        // strings of up to 16384 characters each.
        migrationBuilder.CreateTable(
            name: "AppCacheTags6",
            columns: table => new
            {
                Id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                CacheId = table.Column<long>(type: "bigint", nullable: false),
                Tag = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheTags6", x => x.Id);
                // Deleting a cache row also deletes its tag rows, so no tag is left pointing at a
                // missing cache.
                table.ForeignKey(
                    name: "FK_AppCacheTags6_AppCaches6_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches6",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
