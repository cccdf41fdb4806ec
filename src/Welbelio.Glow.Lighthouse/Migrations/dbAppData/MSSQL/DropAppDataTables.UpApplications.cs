/*
 * Adds one step to the partial EF Core migration class `DropAppDataTables` that creates the SQL
 * Server `applications` table through the migration builder. The step lives in a private method,
 * so it runs only when another member of the class calls it with that class's `MigrationBuilder`.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL {

    public partial class DropAppDataTables : Migration {
        /// <summary>
        /// Queues a create-table operation and returns nothing. Calling it twice in one migration
        /// would queue two creates of the same name, which SQL Server rejects.
        /// </summary>
        private void Up_202(MigrationBuilder migrationBuilder)
        {
            // No constraints argument is passed, so this call declares columns only: `id` is
            // non-null but is not made a key here. Counters and flags are non-null, so inserts
            // must supply them. Links, names and `node_stats_last_file_upload` allow null.
            // `created` is stored as a bigint, while `max_file_retention_days_last_updated` uses
            // datetime2, so time values here come in two formats. The explicit store type takes
            // precedence over `maxLength`, so `settings` is created as nvarchar(max), not
            // nvarchar(4096).
            migrationBuilder.CreateTable(
                name: "applications",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    total_size = table.Column<long>(type: "bigint", nullable: false),
                    file_count = table.Column<int>(type: "int", nullable: false),
                    max_file_size = table.Column<int>(type: "int", nullable: false),
                    stats_uploads = table.Column<int>(type: "int", nullable: false),
                    settings = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    created = table.Column<long>(type: "bigint", nullable: false),
                    cluster_id = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    ss_account_id = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    file_name_format = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    stats_file_accesses = table.Column<int>(type: "int", nullable: false),
                    cluster_file_stats_id = table.Column<long>(type: "bigint", nullable: true),
                    cluster_user_stats_id = table.Column<long>(type: "bigint", nullable: true),
                    ss_object_prefix = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    generator_hash = table.Column<bool>(type: "bit", nullable: false),
                    blocked = table.Column<bool>(type: "bit", nullable: false),
                    conditions = table.Column<long>(type: "bigint", nullable: false),
                    web_application_id = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    node_stats_total_file_uploads = table.Column<long>(type: "bigint", nullable: false),
                    node_stats_last_file_upload = table.Column<long>(type: "bigint", nullable: true),
                    cluster_stats_total_file_uploads = table.Column<long>(type: "bigint", nullable: false),
                    cluster_stats_total_file_access = table.Column<long>(type: "bigint", nullable: false),
                    cluster_stats_total_file_size = table.Column<long>(type: "bigint", nullable: false),
                    max_file_retention_days_last_updated = table.Column<DateTime>(type: "datetime2", nullable: true)
                }
            );
        }
    }
}
