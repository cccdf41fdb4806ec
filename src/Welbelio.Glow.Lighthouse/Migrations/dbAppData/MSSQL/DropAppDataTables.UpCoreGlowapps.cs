/*
 * Creates the SQL Server table "core.glowapps" with Entity Framework Core's MigrationBuilder,
 * defining each column's store type, length and nullability, then a primary key on id. The method
 * is a private member of the partial DropAppDataTables migration class, so it takes effect only
 * when that class's migration steps call it.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        #region "extern"
        /// <inheritdoc />
        private void Up_177(MigrationBuilder migrationBuilder)
        {
            // No schema argument is passed, so "core.glowapps" is taken as the whole table name in
            // the default schema, with the dot inside it. Where an explicit type and maxLength are
            // both given, the store type decides: target_directory becomes nvarchar(max) despite
            // maxLength 4096. Columns with nullable: false get NOT NULL and no default value, so
            // every insert must supply them.
            migrationBuilder.CreateTable(
                name: "core.glowapps",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    inner_id = table.Column<long>(type: "bigint", nullable: false),
                    active = table.Column<int>(type: "int", nullable: false),
                    robots = table.Column<int>(type: "int", nullable: false),
                    inactive = table.Column<int>(type: "int", nullable: false),
                    target_directory = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    last_heartbeat = table.Column<long>(type: "bigint", nullable: false),
                    app_domain = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    app_domain_prov = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    app_domain_email = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    created_at_tstamp = table.Column<int>(type: "int", nullable: false),
                    startup_crops = table.Column<long>(type: "bigint", nullable: true),
                    startup_crops_last = table.Column<long>(type: "bigint", nullable: true),
                    domains = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    logging = table.Column<bool>(type: "bit", nullable: false),
                    service_mode = table.Column<bool>(type: "bit", nullable: false),
                    trigger_id_watch_mesh = table.Column<long>(type: "bigint", nullable: false),
                    deployment_state_progress_hash = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    pipe_uuid_channel_glowapp = table.Column<long>(type: "bigint", nullable: false),
                    pipe_uuid_transport_glowapp = table.Column<long>(type: "bigint", nullable: true),
                    pipe_uuid_channel_lighthouse = table.Column<long>(type: "bigint", nullable: false),
                    pipe_uuid_transport_lighthouse = table.Column<long>(type: "bigint", nullable: false),
                    pipe_uuid_netstream = table.Column<long>(type: "bigint", nullable: false),
                    datetime_startup = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // The key is named PK_glowapps and covers only the uniqueidentifier id, which
                    // has no default value, so each row needs a distinct GUID supplied by the
                    // caller.
                    table.PrimaryKey("PK_glowapps", x => x.id);
                });
        }
        #endregion
    }
}
