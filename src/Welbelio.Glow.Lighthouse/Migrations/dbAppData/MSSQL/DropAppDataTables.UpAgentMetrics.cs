/*
 * Defines one step of an Entity Framework Core migration for SQL Server: the private method Up_239
 * builds the agent_metrics table through the supplied MigrationBuilder. Because the method is
 * private, it runs only when another member of the DropAppDataTables partial class calls it.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_239(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column seeded at 1 and stepping by 1, so the server assigns it on
            // insert. The numeric and bit columns are non-nullable, so every row must supply them,
            // while the string and byte-array columns accept null. Columns typed nvarchar(max) or
            // varbinary(max) also carry a maxLength of 262144 or 16777216, but the SQL type itself
            // is max.
            migrationBuilder.CreateTable(
                name: "agent_metrics",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    UUID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    version_major = table.Column<int>(type: "int", nullable: false),
                    version_minor = table.Column<int>(type: "int", nullable: false),
                    version_version_string = table.Column<bool>(type: "bit", nullable: false),
                    connected_peers = table.Column<int>(type: "int", nullable: false),
                    connected_masters = table.Column<int>(type: "int", nullable: false),
                    garbage_collector_mode = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    tasks_running = table.Column<int>(type: "int", nullable: false),
                    tasks_maximum = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    tasks_status = table.Column<int>(type: "int", nullable: false),
                    hardware_disks = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    hardware_networkIF = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    metric_history_cpu_load = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    metric_history_ram_load = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    metric_history_drive_transfers = table.Column<int>(type: "int", nullable: false),
                    metric_history_drive_bytesread = table.Column<long>(type: "bigint", nullable: false),
                    metric_history_drive_byteswrite = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key is the identity Id alone under the explicit name
                    // PK_agent_metrics, so UUID has no uniqueness constraint here.
                    table.PrimaryKey("PK_agent_metrics", x => x.Id);
                });
        }
    }
}
