/*
 * Defines part of an Entity Framework Core migration that adds a SQL Server table named
 * table_appdata_entitytypes. The private Up_153 method only records a CreateTable operation on the
 * MigrationBuilder it receives. The SQL is generated and run later, when that builder's operations
 * are applied to the database.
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
        private void Up_153(MigrationBuilder migrationBuilder)
        {
            // Every column is given an explicit SQL Server type string. The table's id column is a
            // non-null uniqueidentifier, but it is not part of the key. The int and bit columns
            // with nullable false, such as ssl_success_count and is_ssl_valid, must have a value
            // on every insert. Most text and count columns allow null.
            migrationBuilder.CreateTable(
                name: "table_appdata_entitytypes",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    domain_id = table.Column<long>(type: "bigint", nullable: false),
                    db_name = table.Column<int>(type: "int", nullable: false),
                    db_schema = table.Column<int>(type: "int", nullable: false),
                    db_table_name = table.Column<int>(type: "int", nullable: false),
                    db_entity_type = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    port = table.Column<long>(type: "bigint", nullable: false),
                    last_known_ip = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    region = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    ehint = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    ssl_success_count = table.Column<int>(type: "int", nullable: false),
                    ssl_error_count = table.Column<long>(type: "bigint", nullable: true),
                    ssl_invalid_server_certificate_count = table.Column<long>(type: "bigint", nullable: true),
                    report_uid = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    is_ssl_valid = table.Column<bool>(type: "bit", nullable: false),
                    is_ssl_valid_forced = table.Column<bool>(type: "bit", nullable: false),
                    last_session_standing_connect_time = table.Column<long>(type: "bigint", nullable: false),
                    uapi_access_key = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    uapi_bootstrapper_id = table.Column<long>(type: "bigint", nullable: false),
                    default_entity_type_id = table.Column<long>(type: "bigint", nullable: true),
                    sp_port = table.Column<long>(type: "bigint", nullable: false),
                    sp_wport = table.Column<long>(type: "bigint", nullable: false),
                    sp_pport = table.Column<long>(type: "bigint", nullable: false),
                    connected = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is a composite of four columns in this order: db_name,
                    // db_schema, db_table_name, domain_id. Inserting a row that repeats an
                    // existing combination of those four values fails, even if its id differs. The
                    // order also sets the column order of the key index that SQL Server builds.
                    table.PrimaryKey("PK_table_appdata_entitytypes", x => new { x.db_name, x.db_schema, x.db_table_name, x.domain_id });
                });
        }
    }
}
