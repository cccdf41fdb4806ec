using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

using Welbelio.Glow.Lighthouse.AppDataDatabase;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

/// <inheritdoc />
public partial class v0 : Migration
{
    /// <inheritdoc />
    private void Up_111(MigrationBuilder migrationBuilder)
    {
        // Every non-nullable column must be given a value on insert. Only the name, subdomain,
        // mail domain, DKIM key, mail ports, description, API key, burst and creation time may be
        // left null. The DKIM-enabled and API-enabled flags are stored as integers, not tinyint(1)
        // like IsPaired and IsReady. The user-id columns carry no foreign keys, so the database
        // does not check them against any users table.
        migrationBuilder.CreateTable(
            name: "Apps",
            columns: table => new
            {
                Apps_ID = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                Apps_Bid = table.Column<long>(type: "bigint", nullable: false),
                Apps_CreatedBy_Users_Bid = table.Column<int>(type: "int", nullable: false),
                Apps_ModifiedBy_Users_Bid = table.Column<int>(type: "int", nullable: false),
                Apps_DB_Users_Bid = table.Column<int>(type: "int", nullable: false),
                Apps_Name = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                Apps_Offset = table.Column<long>(type: "bigint", nullable: false),
                Apps_BackendSubdomain = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                Apps_BackendMailDomain = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                Apps_BackendMailDomainDKIMKey = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                Apps_BackendMailDomainDKIMKeyEnabled = table.Column<int>(type: "int", nullable: false),
                Apps_BackendMailPort = table.Column<long>(type: "bigint", nullable: true),
                Apps_BackendMailPort25Passthrough = table.Column<long>(type: "bigint", nullable: true),
                Apps_Description = table.Column<string>(type: "longtext", nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                Apps_IsPaired = table.Column<bool>(type: "tinyint(1)", nullable: false),
                Apps_IsReady = table.Column<bool>(type: "tinyint(1)", nullable: false),
                Apps_last_version = table.Column<long>(type: "bigint", nullable: false),
                Apps_APIKey = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                Apps_API_MaxRate = table.Column<long>(type: "bigint", nullable: false),
                Apps_API_Burst = table.Column<long>(type: "bigint", nullable: true),
                Apps_API_QueueLimit = table.Column<long>(type: "bigint", nullable: false),
                Apps_API_QueueProcessingOrder = table.Column<long>(type: "bigint", nullable: false),
                Apps_API_Enabled = table.Column<long>(type: "bigint", nullable: false),
                Apps_CreatedOn = table.Column<DateTime>(type: "datetime(6)", nullable: true)
            },
            constraints: table =>
            {
                // The key is the GUID text, compared case-insensitively under ascii_general_ci.
                // Apps_Bid gets no unique constraint here, so duplicate Bid values are accepted.
                table.PrimaryKey("PK_Apps", x => x.Apps_ID);
            });
    }

    /// <inheritdoc />
    private void Down_111(MigrationBuilder migrationBuilder)
    {
        // Dropping the table discards every stored app row. Up creates only this table, so this
        // fully reverses it.
        migrationBuilder.DropTable(
            name: "Apps");
    }
}
