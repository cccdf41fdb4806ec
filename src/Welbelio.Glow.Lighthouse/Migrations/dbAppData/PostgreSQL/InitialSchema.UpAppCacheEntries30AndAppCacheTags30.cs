/*
 * Creates two PostgreSQL tables, AppCacheEntries30 and AppCacheTags30, whose rows each hold a
 * key/value string pair attached to one AppCaches30 row through CacheId. Both tables share one
 * shape: a database-generated bigint identity key, the CacheId link, and two varchar columns
 * capped at 16384 characters. The AppCaches30 table must already exist when these statements run,
 * because both foreign keys reference its Id.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
      /// <summary>
      /// The two tables do not reference each other, so their relative order is free; only
      /// AppCaches30 must come first.
      /// </summary>
      private void Up_42(MigrationBuilder migrationBuilder)
      {
        migrationBuilder.CreateTable(
            name: "AppCacheEntries30",
            columns: table => new
            {
                Id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                CacheId = table.Column<long>(type: "bigint", nullable: false),
                cKey = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                cVal = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false)
            },
            constraints: table =>
            {
                // Identity by default lets inserts omit Id and have PostgreSQL assign it, while
                // still accepting an explicit value.
                table.PrimaryKey("PK_AppCacheEntries30", x => x.Id);
                // Cascade means deleting an AppCaches30 row also deletes every entry row whose
                // CacheId points at it.
                table.ForeignKey(
                    name: "FK_AppCacheEntries30_AppCaches30_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Unlike entries, tag rows accept null in both cKey and cVal.
        migrationBuilder.CreateTable(
            name: "AppCacheTags30",
            columns: table => new
            {
                Id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                CacheId = table.Column<long>(type: "bigint", nullable: false),
                cKey = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                cVal = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppCacheTags30", x => x.Id);
                // As with entries, deleting the parent AppCaches30 row removes its tag rows too.
                table.ForeignKey(
                    name: "FK_AppCacheTags30_AppCaches30_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

      }

    }

}
