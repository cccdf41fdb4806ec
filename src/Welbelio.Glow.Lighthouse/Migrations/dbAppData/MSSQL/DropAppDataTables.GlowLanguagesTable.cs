/*
 * Creates the SQL Server table glow_languages in Up_68 and removes it in Down_68, as one pair of
 * private steps inside the partial migration class DropAppDataTables. The two steps mirror each
 * other: Down_68 undoes exactly what Up_68 builds, and the table name string is what links them.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_68(MigrationBuilder migrationBuilder)
        {
            // No column declares a default value, so every insert must supply each non-nullable
            // column; only a_deleted_ts and a_version among the bigint columns may be NULL.
            // Timestamps are stored as bigint numbers, not as SQL date types. Columns typed
            // nvarchar(max) or varbinary(max) (c_xml, c_html, c_translated, c_file, c_tran) get no
            // length limit from the database type itself. The sized columns such as c_browsers at
            // 1024, c_cn at 32 and c_locked at 256 are capped by SQL Server, which rejects longer
            // values.
            migrationBuilder.CreateTable(
                name: "glow_languages",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    c_version = table.Column<long>(type: "bigint", nullable: false),
                    c_state = table.Column<int>(type: "int", nullable: false),
                    row_update_reason = table.Column<int>(type: "int", nullable: false),
                    row_update_source = table.Column<int>(type: "int", nullable: false),
                    app_addr_ip = table.Column<int>(type: "int", nullable: false),
                    c_update_ts = table.Column<long>(type: "bigint", nullable: false),
                    c_xml = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    c_html = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    c_name = table.Column<int>(type: "int", nullable: false),
                    c_translated = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    c_glow_version_ts = table.Column<long>(type: "bigint", nullable: false),
                    c_skip_global_items = table.Column<int>(type: "int", nullable: false),
                    c_skip_language_items = table.Column<int>(type: "int", nullable: false),
                    c_skip_items_from_all_devices = table.Column<int>(type: "int", nullable: false),
                    c_skip_items_without_comprehensive_device_hierarchy = table.Column<int>(type: "int", nullable: false),
                    c_browsers = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    c_browsers_action = table.Column<int>(type: "int", nullable: false),
                    c_file = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    c_tran = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    c_cn = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    c_ln = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    c_lang_restriction = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    c_locked = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    a_created_ts = table.Column<long>(type: "bigint", nullable: false),
                    a_deleted_ts = table.Column<long>(type: "bigint", nullable: true),
                    a_migrated_ts = table.Column<long>(type: "bigint", nullable: false),
                    a_reserved02 = table.Column<long>(type: "bigint", nullable: false),
                    a_last_access_ts = table.Column<long>(type: "bigint", nullable: false),
                    a_version = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the uniqueidentifier id with no server-side default, so callers
                    // generate each Guid; a duplicate id fails the insert.
                    table.PrimaryKey("PK_glow_languages", x => x.id);
                });
        }

        /// <inheritdoc />
        private void Down_68(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes all its rows as well, and the name must match the one
            // used in Up_68 for the rollback to find it.
            migrationBuilder.DropTable(
                name: "glow_languages");
        }
    }
}
