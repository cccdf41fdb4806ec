#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Pomelo.EntityFrameworkCore.MySql.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_110(MigrationBuilder migrationBuilder)
        {
            // Fiber rows carry the package id, name and revision as plain values; no foreign key
            // to packages is declared, so the database does not reject a fiber whose package row
            // is missing. Nullable columns such as storage sizes and the last update time mean
            // "not known yet" rather than zero.
            migrationBuilder.CreateTable(
                name: "fibers",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    database_id = table.Column<long>(type: "bigint", nullable: false),
                    server_id = table.Column<int>(type: "int", nullable: false),
                    user_id = table.Column<int>(type: "int", nullable: false),
                    position_index = table.Column<int>(type: "int", nullable: false),
                    last_state = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true).Annotation("MySql:CharSet", "utf8mb4"),
                    packages_id = table.Column<long>(type: "bigint", nullable: false),
                    package_name = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true).Annotation("MySql:CharSet", "utf8mb4"),
                    package_revision = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true).Annotation("MySql:CharSet", "utf8mb4"),
                    package_fn_idle_priority = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true).Annotation("MySql:CharSet", "utf8mb4"),
                    cpu_quota_period = table.Column<int>(type: "int", nullable: false),
                    memory_soft_limit_value = table.Column<long>(type: "bigint", nullable: true),
                    storage_size_value = table.Column<long>(type: "bigint", nullable: true),
                    storage_used_size_value = table.Column<string>(type: "longtext", nullable: true).Annotation("MySql:CharSet", "utf8mb4"),
                    storage_used_size_catalog = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    configuration_active = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    configuration_sleepable = table.Column<long>(type: "bigint", nullable: false),
                    etag = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true).Annotation("MySql:CharSet", "utf8mb4"),
                    fiber_id = table.Column<long>(type: "bigint", nullable: false),
                    fiber_stack_id = table.Column<long>(type: "bigint", nullable: true),
                    fiber_source_stack_id = table.Column<long>(type: "bigint", nullable: false),
                    fiber_update_version = table.Column<long>(type: "bigint", nullable: false),
                    fiber_states_reset_counter = table.Column<long>(type: "bigint", nullable: false),
                    fiber_last_updated = table.Column<DateTime>(type: "datetime(6)", nullable: true)
                },
                constraints: table =>
                {
                    // The Guid key is stored as 36-character text in an ASCII collation, so the
                    // application supplies the value and no identity column is involved.
                    table.PrimaryKey("PK_fibers", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Every timestamp column is non-null with no default, so each insert must supply all
            // four values. datetime(6) keeps microsecond precision.
            migrationBuilder.CreateTable(
                name: "keyUpdates",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    KimaJS = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    KimaGO = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    KimaSDK = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    NginxPath = table.Column<DateTime>(type: "datetime(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_keyUpdates", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Package ids come from an auto-increment identity column, so inserts leave id unset.
            // The longtext columns default to an empty string so that inserts omitting them still
            // satisfy NOT NULL; the other non-null text columns have no default and must always be
            // supplied.
            migrationBuilder.CreateTable(
                name: "packages",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    name = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false, comment: "The name of the package"),
                    revision = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false, comment: "The revision key of the package"),
                    operation_type = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false, comment: "The type of the operation"),
                    operation_priority = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false, comment: "The priority of the operation"),
                    operation_status = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false, comment: "The status of the operation"),
                    operation_reason = table.Column<string>(type: "longtext", unicode: false, nullable: false, defaultValue: "", comment: "The reason for the operation").Annotation("MySql:CharSet", "utf8mb4"),
                    operation_progress = table.Column<float>(type: "float", nullable: false),
                    signature = table.Column<string>(type: "longtext", unicode: false, nullable: false, defaultValue: "", comment: "The signature of the package").Annotation("MySql:CharSet", "utf8mb4"),
                    catalog = table.Column<string>(type: "longtext", unicode: false, nullable: false, defaultValue: "", comment: "The catalog of the functions on the package").Annotation("MySql:CharSet", "utf8mb4"),
                    sdk = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false, comment: "The version of the Glow SDK used by the package"),
                    code_language = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false, comment: "The programming language the function was writen"),
                    original_code = table.Column<string>(type: "longtext", unicode: false, nullable: false, defaultValue: "", comment: "The original function source code before transpiling").Annotation("MySql:CharSet", "utf8mb4"),
                    transpiled_code = table.Column<string>(type: "longtext", unicode: false, nullable: false, defaultValue: "", comment: "The transpiled function source code after transpiling").Annotation("MySql:CharSet", "utf8mb4"),
                    user_asset = table.Column<bool>(type: "tinyint(1)", nullable: false, comment: "Whether this is an asset provided by the user"),
                    mitm_protection = table.Column<bool>(type: "tinyint(1)", nullable: false, comment: "Whether suplementary measures have been taken to protect from MITM attacks"),
                    uploaded_by_user_id = table.Column<long>(type: "bigint", nullable: false),
                    uploaded_by_user_username = table.Column<string>(type: "varchar(256)", unicode: false, maxLength: 256, nullable: false, comment: "The username of the uploading user").Annotation("MySql:CharSet", "utf8mb4"),
                    uploaded_using_token = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false, comment: "Token used to upload"),
                    uploaded_from_ip = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false),
                    uploaded_on = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false, comment: "The source this call was performed from"),
                    uploaded_on_date = table.Column<DateTime>(type: "datetime(6)", nullable: false, comment: "The timestamp on which the package was uploaded")
                },
                constraints: table =>
                {
                    // The primary key is the identity column, which fiber rows refer to as
                    // packages_id.
                    table.PrimaryKey("PK_packages", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Allows at most one fiber per combination of database, server, user and position;
            // inserting a second row with the same four values fails.
            migrationBuilder.CreateIndex(
                name: "IX_fibers_database_id_server_id_user_id_position_index",
                table: "fibers",
                columns: new[] { "database_id", "server_id", "user_id", "position_index" },
                unique: true);

            // Allows only one package row per name and revision, so re-uploading the same revision
            // must update the existing row rather than insert a new one. MySQL keys TEXT columns
            // only by a prefix: names and revisions are compared on their first 512 and 128
            // characters.
            migrationBuilder.CreateIndex(
                name: "IX_packages_name_revision",
                table: "packages",
                columns: new[] { "name", "revision" },
                unique: true)
                .Annotation("MySql:IndexPrefixLength", new[] { 512, 128 });
        }

        /// <inheritdoc />
        private void Down_110(MigrationBuilder migrationBuilder)
        {
            // The three tables declare no foreign keys between them, so they can be dropped in any
            // order. Dropping a table also removes its indexes, which is why no index is dropped
            // separately. All stored rows are lost.
            migrationBuilder.DropTable(
                name: "fibers");

            migrationBuilder.DropTable(
                name: "keyUpdates");

            migrationBuilder.DropTable(
                name: "packages");
        }
    }
}
