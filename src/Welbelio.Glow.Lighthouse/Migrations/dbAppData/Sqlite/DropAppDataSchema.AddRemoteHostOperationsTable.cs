/*
 * Adds a step to the DropAppDataSchema migration that creates the add_remote_host_operations table
 * in SQLite, and a matching step that drops it again. Up_193 builds the table with its columns and
 * primary key, and Down_193 removes it. Because both methods are private, other members of the
 * partial class must call them.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_193(MigrationBuilder migrationBuilder)
        {
            // SQLite stores Guid and DateTime values as TEXT and bool, int and long values as
            // INTEGER. The maxLength values stay in the model, but SQLite does not enforce TEXT
            // length limits. Columns with nullable false reject NULL on insert. The port-range
            // ends, max_connection_count_per_source_port, creation_date and the string columns may
            // be left empty.
            migrationBuilder.CreateTable(
                name: "add_remote_host_operations",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    user_id = table.Column<long>(type: "INTEGER", nullable: false),
                    organization_id = table.Column<int>(type: "INTEGER", nullable: false),
                    fiber_api_token_id = table.Column<int>(type: "INTEGER", nullable: false),
                    fiber_id = table.Column<int>(type: "INTEGER", nullable: false),
                    api_token_uuid = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    remote_host_id = table.Column<long>(type: "INTEGER", nullable: false),
                    intent = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    status = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    hostname = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    port = table.Column<int>(type: "INTEGER", nullable: false),
                    fiber_port_start = table.Column<long>(type: "INTEGER", nullable: true),
                    fiber_port_end = table.Column<long>(type: "INTEGER", nullable: true),
                    allowed_network_protocols = table.Column<string>(type: "TEXT", nullable: true),
                    enabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    visible = table.Column<bool>(type: "INTEGER", nullable: false),
                    max_connection_count = table.Column<long>(type: "INTEGER", nullable: false),
                    allowed_source_addresses = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    max_connection_count_per_source_ip = table.Column<long>(type: "INTEGER", nullable: false),
                    max_connection_count_per_source_port = table.Column<long>(type: "INTEGER", nullable: true),
                    max_new_connections_per_minute = table.Column<long>(type: "INTEGER", nullable: false),
                    max_new_connections_similtaneously = table.Column<long>(type: "INTEGER", nullable: false),
                    max_connection_lifetime = table.Column<long>(type: "INTEGER", nullable: false),
                    creation_date = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The Guid id is the only key column, so each row needs a distinct id. No
                    // foreign keys or indexes are declared, so user_id, organization_id, fiber_id
                    // and remote_host_id are not checked against other tables.
                    table.PrimaryKey("PK_add_remote_host_operations", x => x.id);
                });
        }

        /// <inheritdoc />
        private void Down_193(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every stored row. The generated DROP TABLE has no
            // existence check, so running this without Up_193 having run first fails.
            migrationBuilder.DropTable(
                name: "add_remote_host_operations");
        }
    }
}
