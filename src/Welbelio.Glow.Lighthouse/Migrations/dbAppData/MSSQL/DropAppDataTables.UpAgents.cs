/*
 * Builds the SQL Server "agents" table in the "appdata" schema as one private step of the partial
 * DropAppDataTables migration. Up_67 first makes sure the schema exists and then creates the table
 * with all its columns and a primary key on AgentId. Both calls only queue operations on the
 * MigrationBuilder that is passed in, so they run when the migration is applied.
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
        private void Up_67(MigrationBuilder migrationBuilder)
        {
            // CreateTable below targets "appdata", so the schema has to be queued first; on SQL
            // Server, EF Core emits this guarded so it is skipped when the schema already exists.
            migrationBuilder.EnsureSchema(
                name: "appdata");

            // Column names keep their mixed casing (AgentId, ip_address, MachineName) exactly as
            // written, so queries and later migrations must use the same spelling. Where an
            // explicit type such as "nvarchar(max)" is given, that type string decides the SQL
            // column and maxLength is only model metadata: installation_id is created as
            // nvarchar(max), not capped at 262144. Only the string, byte-array columns,
            // transport_last_io_duration and disconnected_on allow NULL.
            migrationBuilder.CreateTable(
                name: "agents",
                schema: "appdata",
                columns: table => new
                {
                    AgentId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ip_address = table.Column<long>(type: "bigint", nullable: false),
                    agent_version_major = table.Column<int>(type: "int", nullable: false),
                    agent_version_minor = table.Column<int>(type: "int", nullable: false),
                    agent_version_patch = table.Column<int>(type: "int", nullable: false),
                    protocol_version_major = table.Column<int>(type: "int", nullable: false),
                    update_frequency = table.Column<long>(type: "bigint", nullable: false),
                    certificate_thumbprint = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    certificate = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    key_type = table.Column<int>(type: "int", nullable: false),
                    private_key = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    reconnect_frequency = table.Column<long>(type: "bigint", nullable: false),
                    reconnect_attempts = table.Column<int>(type: "int", nullable: false),
                    buffer_use = table.Column<int>(type: "int", nullable: false),
                    os_architecture = table.Column<int>(type: "int", nullable: false),
                    os_platform = table.Column<int>(type: "int", nullable: false),
                    MachineName = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    machine_architecture = table.Column<int>(type: "int", nullable: false),
                    installation_id = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    SuggestedConfigFile = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    pid = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    process_arguments = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    workingpath = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    sessionid = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    transport_buffer_size = table.Column<long>(type: "bigint", nullable: false),
                    transport_last_io_duration = table.Column<long>(type: "bigint", nullable: true),
                    transport_bytes_read = table.Column<long>(type: "bigint", nullable: false),
                    transport_bytes_written = table.Column<long>(type: "bigint", nullable: false),
                    stream_buffer_max_size = table.Column<long>(type: "bigint", nullable: false),
                    disconnected_on = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // AgentId is the table's only key and constraint, with no foreign keys or
                    // indexes, so no other column is enforced unique.
                    table.PrimaryKey("PK_agents", x => x.AgentId);
                });
        }
    }
}
