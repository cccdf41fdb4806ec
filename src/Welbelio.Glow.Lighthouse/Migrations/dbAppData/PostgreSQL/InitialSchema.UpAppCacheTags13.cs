/*
 * Creates the PostgreSQL table AppCacheTags13, which holds nullable tag and value text pairs that
 * each belong to a row of AppCaches13. Up_31 is private, so it runs only when called from
 * elsewhere in this partial migration class, and AppCaches13 must already exist when it runs.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_31(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column generated by default, so inserts may omit it. Tag and Value
            // may be null and are capped at 16384 characters.
            migrationBuilder.CreateTable(
                name: "AppCacheTags13",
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
                    table.PrimaryKey("PK_AppCacheTags13", x => x.Id);
                    // CacheId is not nullable, so every tag must point at a cache row. Deleting
                    // that cache row also deletes its tags through the cascade rule.
                    table.ForeignKey(
                        name: "FK_AppCacheTags13_AppCaches13_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
