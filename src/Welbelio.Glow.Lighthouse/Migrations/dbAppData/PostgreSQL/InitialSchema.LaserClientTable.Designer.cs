using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_18D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "laser_client",
                columns: table => new
                {
                    uuid_client_id = table.Column<Guid>(type: "uuid", nullable: false),
                    string_client_id = table.Column<long>(type: "bigint", nullable: false),
                    InstanceState = table.Column<int>(type: "integer", nullable: false),
                    instance_state = table.Column<int>(type: "integer", nullable: false),
                    instance_uptime_seconds = table.Column<int>(type: "integer", nullable: false),
                    kaleidoscope_oid = table.Column<int>(type: "integer", nullable: false),
                    last_seen = table.Column<long>(type: "bigint", nullable: false),
                    attributes = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    public_key = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    InstanceId = table.Column<int>(type: "integer", nullable: false),
                    ClientKey = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    LastSeen = table.Column<long>(type: "bigint", nullable: false),
                    KaleidoscopeId = table.Column<int>(type: "integer", nullable: false),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    LastStatusChange = table.Column<int>(type: "integer", nullable: false),
                    instance_id = table.Column<int>(type: "integer", nullable: false),
                    Attributes = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    InstanceUptimeSeconds = table.Column<int>(type: "integer", nullable: false),
                    machine_id = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    MachineId = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    username = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    Username = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    ClientId = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    Address = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    HardwareId_int64 = table.Column<long>(type: "bigint", nullable: false),
                    HardwareId_Int64 = table.Column<long>(type: "bigint", nullable: true),
                    AppVersion_int64 = table.Column<long>(type: "bigint", nullable: false),
                    AppVersion_Int64 = table.Column<long>(type: "bigint", nullable: false),
                    OSVersion_int64 = table.Column<long>(type: "bigint", nullable: false),
                    OSVersion_Int64 = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_laser_client", x => x.uuid_client_id);
                });
        }

        /// <inheritdoc />
        private void Down_18D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "laser_client");
        }
    }
}
