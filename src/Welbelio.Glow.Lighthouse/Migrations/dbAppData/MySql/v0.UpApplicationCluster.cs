using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_135(MigrationBuilder migrationBuilder)
        {
            // The Guid key is stored as 36 ASCII characters, the hyphenated text form (32 hex
            // digits plus 4 hyphens), and compares case-insensitively under ascii_general_ci.
            // utf8mb4 allows up to 4 bytes per character, so varchar(32) can take up to 128 bytes.
            // No column here has a default, so every insert must supply each non-nullable value,
            // such as clients_desired, queue_size and the non-null runtime_* columns.
            // last_activity keeps microseconds through datetime(6), and the tinyint(1) columns
            // hold the bool flags as 0 or 1.
            migrationBuilder.CreateTable(
                name: "application_cluster",
                columns: table => new
                {
                    application_cluster_guid = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    projectid = table.Column<long>(type: "bigint", nullable: false),
                    applicationid = table.Column<int>(type: "int", nullable: false),
                    environmentid = table.Column<int>(type: "int", nullable: false),
                    clustertype = table.Column<int>(type: "int", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    node_hostname = table.Column<long>(type: "bigint", nullable: false),
                    node_port = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    node_hostname2 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    runtime_arguments = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    clients_desired = table.Column<int>(type: "int", nullable: false),
                    automation_parameters = table.Column<long>(type: "bigint", nullable: true),
                    entry_point = table.Column<long>(type: "bigint", nullable: true),
                    entry_point_file_path = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    logQueue = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    queue_mode = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    queue_size = table.Column<long>(type: "bigint", nullable: false),
                    protocol_method_name = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    runtime_protocols = table.Column<long>(type: "bigint", nullable: false),
                    runtime_storages = table.Column<long>(type: "bigint", nullable: true),
                    runtime_parameters = table.Column<long>(type: "bigint", nullable: false),
                    runtime_failovers = table.Column<long>(type: "bigint", nullable: false),
                    runtime_traffics = table.Column<long>(type: "bigint", nullable: false),
                    last_activity = table.Column<DateTime>(type: "datetime(6)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_application_cluster", x => x.application_cluster_guid);
                });
        }
    }
}
