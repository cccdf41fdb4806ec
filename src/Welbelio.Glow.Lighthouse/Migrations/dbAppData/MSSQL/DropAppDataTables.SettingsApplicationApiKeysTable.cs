/*
 * Creates and removes the SQL Server table "settings.application.ApiKeys" as one step of the
 * DropAppDataTables migration. Up_154 builds the table with its columns and primary key, and
 * Down_154 drops it, so each undoes the other. Both are private, so they run only when called from
 * elsewhere in this partial class.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_154(MigrationBuilder migrationBuilder)
        {
            // ID is an identity column that starts at 1 and steps by 1, so inserts must not supply
            // it. The key and secret lengths of 262144 exceed the 4000-character limit of sized
            // nvarchar, so the column type is nvarchar(max). The maxLength values are model
            // metadata only, because SQL Server enforces no cap on max types.
            migrationBuilder.CreateTable(
                name: "settings.application.ApiKeys",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    HarmonyGUID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    harmonyType = table.Column<int>(type: "int", nullable: false),
                    _cacheHarmonyType = table.Column<int>(type: "int", nullable: false),
                    enable = table.Column<bool>(type: "bit", nullable: false),
                    apikeyst = table.Column<int>(type: "int", nullable: false),
                    _cacheApikeyst = table.Column<int>(type: "int", nullable: false),
                    friendlyName = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    authorizationMode = table.Column<int>(type: "int", nullable: false),
                    AuthorizationDomain = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    Application_apiKeyS = table.Column<int>(type: "int", nullable: false),
                    key = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    secret = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    encryptedKey = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    encryptedSecret = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    anonymous_users_counted_state = table.Column<int>(type: "int", nullable: false),
                    anonymous_user_count = table.Column<long>(type: "bigint", nullable: false),
                    anonymous_user_limit = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Without a CLUSTERED or NONCLUSTERED option, SQL Server makes this primary
                    // key clustered by default.
                    table.PrimaryKey("PK_settings.application.ApiKeys", x => x.ID);
                });
        }

        /// <inheritdoc />
        private void Down_154(MigrationBuilder migrationBuilder)
        {
            // This deletes the table with all its rows, and it fails if the table does not exist.
            migrationBuilder.DropTable(
                name: "settings.application.ApiKeys");
        }
    }
}
