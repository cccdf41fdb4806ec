/*
 * Builds the SQLite "agents" table with EF Core's migration builder, inside a partial migration
 * class whose other parts share the same Up work. The private Up_144 step runs only when another
 * member of DropAppDataSchema calls it with that migration's builder. It emits a single CREATE
 * TABLE for 24 columns and nothing else. Each column's CLR type is mapped to an explicit SQLite
 * storage type: Guid and DateTime values as TEXT, and bool, int and long values as INTEGER.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_144(MigrationBuilder migrationBuilder)
        {
            // Columns marked nullable: false become NOT NULL, so inserts must supply them; for
            // example, a row without node_id is rejected. The others accept NULL. Bool columns are
            // stored as INTEGER values 0 and 1. The maxLength values, such as 32 for
            // astro_hub_name or 4096 for agent_internal_ip_address, go into the EF model, but a
            // SQLite TEXT column does not enforce them. No key or index is declared here, so
            // SQLite gives each row only its implicit rowid and accepts duplicate values in every
            // column.
            migrationBuilder.CreateTable(
                name: "agents",
                columns: table => new
                {
                    cluster_guid = table.Column<Guid>(
                        type: "TEXT",
                        nullable: false),

                    node_uid = table.Column<long>(
                        type: "INTEGER",
                        nullable: false),

                    fiber_id = table.Column<int>(
                        type: "INTEGER",
                        nullable: false),

                    node_id = table.Column<int>(
                        type: "INTEGER",
                        nullable: false),

                    agent_process_id = table.Column<int>(
                        type: "INTEGER",
                        nullable: false),

                    agent_internal_ip_address = table.Column<string>(
                        type: "TEXT",
                        maxLength: 4096,
                        nullable: true),

                    agent_internal_uid = table.Column<long>(
                        type: "INTEGER",
                        nullable: false),

                    astro_hub_name = table.Column<string>(
                        type: "TEXT",
                        maxLength: 32,
                        nullable: true),

                    online_astro_hub_name = table.Column<string>(
                        type: "TEXT",
                        maxLength: 32,
                        nullable: true),

                    agent_name = table.Column<string>(
                        type: "TEXT",
                        maxLength: 2048,
                        nullable: true),

                    agent_start_time_ticks = table.Column<int>(
                        type: "INTEGER",
                        nullable: false),

                    cluster_node_count = table.Column<long>(
                        type: "INTEGER",
                        nullable: true),

                    cluster_hub_count = table.Column<long>(
                        type: "INTEGER",
                        nullable: true),

                    hub_uid = table.Column<string>(
                        type: "TEXT",
                        nullable: true),

                    birth_certificate_uid = table.Column<bool>(
                        type: "INTEGER",
                        nullable: false),

                    java_version = table.Column<bool>(
                        type: "INTEGER",
                        nullable: false),

                    cloud_id = table.Column<long>(
                        type: "INTEGER",
                        nullable: false),

                    balloon_id = table.Column<string>(
                        type: "TEXT",
                        maxLength: 256,
                        nullable: true),

                    lighthouse_id = table.Column<long>(
                        type: "INTEGER",
                        nullable: false),

                    lord_id = table.Column<long>(
                        type: "INTEGER",
                        nullable: true),

                    node_cluster_id = table.Column<long>(
                        type: "INTEGER",
                        nullable: false),

                    last_heartbeat_request_id = table.Column<long>(
                        type: "INTEGER",
                        nullable: false),

                    last_heartbeat_request_time_ticks = table.Column<long>(
                        type: "INTEGER",
                        nullable: false),

                    last_update_time = table.Column<DateTime>(
                        type: "TEXT",
                        nullable: true)
                });
        }
    }
}
