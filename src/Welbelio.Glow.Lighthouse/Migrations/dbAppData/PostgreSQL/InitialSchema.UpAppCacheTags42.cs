/*
 * Creates the AppCacheTags42 table in PostgreSQL as one step of the partial InitialSchema
 * migration, storing optional tag and value strings linked to rows of AppCaches42.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_49(MigrationBuilder migrationBuilder)
        {
            // Id uses identity by default, so inserts may omit it or supply their own value; Tag
            // and Value may be null and hold at most 16384 characters.
            migrationBuilder.CreateTable(
                name: "AppCacheTags42",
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
                    // The key is the surrogate Id alone, so one cache may hold many tags,
                    // including repeated tags.
                    table.PrimaryKey("PK_AppCacheTags42", x => x.Id);
                    // AppCaches42 must already exist when this runs; deleting a cache row also
                    // deletes its tag rows.
                    table.ForeignKey(
                        name: "FK_AppCacheTags42_AppCaches42_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches42",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
