/*
 * Part of the InitialSchema migration's upgrade path: Up_207 uses the MigrationBuilder to create
 * the PostgreSQL table welbelio_glow_fiber_process_registry, with one row per recorded process
 * run, keyed by an identity column.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_207(MigrationBuilder migrationBuilder)
        {
            // process_id is an identity column ("by default"), so PostgreSQL assigns it unless an
            // insert supplies a value. Only the columns marked nullable: true accept NULL. No
            // defaults are declared, so every other column must be given a value on insert. The
            // varchar limits are enforced by the database: 32 characters for uploader_uuid, 1024
            // for exe_bin_base64_gzipped, and 262144 (256 × 1024) for each output column. The
            // bytea type carries no length of its own, so the 16777216 (16 MiB) maxLength is
            // recorded only in the EF model.
            migrationBuilder.CreateTable(
                name: "welbelio_glow_fiber_process_registry",
                columns: table => new
                {
                    process_id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    fiber_uuid = table.Column<Guid>(type: "uuid", nullable: false),
                    was_killed_by_global_available_memory_hogger_process = table.Column<int>(type: "integer", nullable: false),
                    unhandled_exceptions_detected = table.Column<int>(type: "integer", nullable: false),
                    exit_code_was_dirty = table.Column<bool>(type: "boolean", nullable: false),
                    free_service_started = table.Column<int>(type: "integer", nullable: false),
                    ended_with_delayed_exit = table.Column<int>(type: "integer", nullable: false),
                    uploader_uuid = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    cpu_usage_over_ten_percent = table.Column<int>(type: "integer", nullable: false),
                    exe_bin_base64_gzipped = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    exit_code = table.Column<int>(type: "integer", nullable: false),
                    std_out_redirected_base64gzipped = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    std_err_redirected_base64gzipped = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    execution_error = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    http_request_response_log = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    total_ram_use_mb = table.Column<int>(type: "integer", nullable: false),
                    time_ago_exited = table.Column<long>(type: "bigint", nullable: false),
                    ts = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The named primary key makes process_id unique. This method adds no
                    // uniqueness rule for fiber_uuid, so several rows may share one.
                    table.PrimaryKey("p_k_welbelio_glow_fiber_process_registry", x => x.process_id);
                });
        }
    }
}
