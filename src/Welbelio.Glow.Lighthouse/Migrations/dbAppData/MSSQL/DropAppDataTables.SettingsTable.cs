/*
 * Defines a paired SQL Server schema step for the settings table: Up_167 creates it with columns
 * typed for SQL Server, and Down_167 drops it, so each method reverses the other. Running Down_167
 * after Up_167 returns the schema to its prior state, but any rows stored in the table are lost.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_167(MigrationBuilder migrationBuilder)
        {
            // The composite primary key on device_id, setting_key and setting_version lets one
            // device keep several versions of the same setting as separate rows. For example, rows
            // (A, 5, 1) and (A, 5, 2) can coexist, while inserting a second (A, 5, 1) violates
            // PK_settings. Of the value columns, only auth_token, avg_latency, tls_port,
            // system_date and the string columns accept NULL; port, public_port, https_port and
            // tls_localport must always be supplied.
            migrationBuilder.CreateTable(
                name: "settings",
                columns: table => new
                {
                    device_id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    setting_key = table.Column<long>(type: "bigint", nullable: false),
                    setting_version = table.Column<int>(type: "int", nullable: false),
                    setting_data_type = table.Column<int>(type: "int", nullable: false),
                    setting_length = table.Column<int>(type: "int", nullable: false),
                    data = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    service_id = table.Column<long>(type: "bigint", nullable: false),
                    service_provider_id = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    service_version = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    user_name = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    permissions = table.Column<int>(type: "int", nullable: false),
                    auth_token = table.Column<long>(type: "bigint", nullable: true),
                    avg_latency = table.Column<long>(type: "bigint", nullable: true),
                    status = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    is_over_wan = table.Column<bool>(type: "bit", nullable: false),
                    is_relay = table.Column<bool>(type: "bit", nullable: false),
                    service_timestamp = table.Column<long>(type: "bigint", nullable: false),
                    local_ip = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    port = table.Column<long>(type: "bigint", nullable: false),
                    tls_port = table.Column<long>(type: "bigint", nullable: true),
                    public_port = table.Column<long>(type: "bigint", nullable: false),
                    https_port = table.Column<long>(type: "bigint", nullable: false),
                    tls_localport = table.Column<long>(type: "bigint", nullable: false),
                    system_date = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table => table.PrimaryKey("PK_settings", x => new { x.device_id, x.setting_key, x.setting_version }));
        }

        /// <inheritdoc />
        private void Down_167(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes PK_settings and every stored row, so this step
            // cannot be undone without the data being restored separately.
            migrationBuilder.DropTable(
                name: "settings");
        }
    }
}
