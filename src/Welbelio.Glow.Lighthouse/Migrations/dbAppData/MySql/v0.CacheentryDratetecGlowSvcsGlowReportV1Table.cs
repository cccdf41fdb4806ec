using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <summary>
    /// Binds this migration to the MySQL context, so tooling applies it only for that context. The
    /// timestamp prefix of the migration id orders it before later migrations.
    /// </summary>
    public partial class v0 : Migration
    {
        /// <summary>
        /// Creates the only table this migration owns. Down drops it by the same name, so a rename
        /// here must be matched there.
        /// </summary>
        private void Up_127(MigrationBuilder migrationBuilder)
        {
            // The Guid is stored as 36-character text under an ASCII case-insensitive collation.
            // The two dates are plain bigint values, not MySQL date types.
            migrationBuilder.CreateTable(
                name: "cacheentry_dratetec_glow_svcs_glow_report_v1",
                columns: table => new
                {
                    CacheEntryID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    CacheEntryGUID = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    CacheEntryRetrieved = table.Column<int>(type: "int", nullable: false),
                    CacheEntryExpiry = table.Column<int>(type: "int", nullable: false),
                    CacheEntrySlidingExpiration = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    CacheEntryAccessed = table.Column<int>(type: "int", nullable: false),
                    CacheEntrySource = table.Column<int>(type: "int", nullable: false),
                    CacheEntryExpirationTimeoutMs = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CacheEntryExpirationTimeoutChangeToken = table.Column<int>(type: "int", nullable: false),
                    CacheEntryTtl = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CacheEntryTokens = table.Column<int>(type: "int", nullable: false),
                    CacheEntryTokensJson = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CacheEntryData = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CacheEntryValue = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    CacheEntryValueRaw = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    CacheEntryDependentsCount = table.Column<int>(type: "int", nullable: false),
                    CacheEntryCreationDate = table.Column<long>(type: "bigint", nullable: false),
                    CacheEntryUpdateDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // CacheEntryID is the only key. No unique index is declared on CacheEntryGUID,
                    // so the database accepts duplicate GUIDs.
                    table.PrimaryKey("PK_cacheentry_dratetec_glow_svcs_glow_report_v1", x => x.CacheEntryID);
                });
        }

        /// <inheritdoc />
        private void Down_127(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every cached row, so rolling back past v0 loses all
            // stored entries.
            migrationBuilder.DropTable(
                name: "cacheentry_dratetec_glow_svcs_glow_report_v1");
        }
    }
}
