/*
 * Builds an SQLite schema of five tables and removes it again. Up_215 creates appData, data_sync,
 * known_network_nodes and login_history, then seeds appData and data_sync. Only after that does it
 * create oauth_client_pkcs8, whose foreign key points at appData, and then add the secondary
 * indexes. Down_215 drops the same five tables, taking oauth_client_pkcs8 down before appData so
 * the referencing table is gone first. SQLite has no native GUID or boolean type, so Guid columns
 * are stored as TEXT and bool columns as INTEGER.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_215(MigrationBuilder migrationBuilder)
        {
            // The id column is an AUTOINCREMENT key, so inserts leave it out and SQLite assigns
            // it. The seed row below therefore gets id 1 in this freshly created table. The
            // declared maxLength values still emit the plain TEXT or BLOB type, and SQLite does
            // not enforce those lengths itself.
            migrationBuilder.CreateTable(
                name: "appData",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServerID = table.Column<Guid>(type: "TEXT", nullable: false),
                    node_id = table.Column<int>(type: "INTEGER", nullable: false),
                    node_update_sync = table.Column<int>(type: "INTEGER", nullable: false),
                    node_connected = table.Column<bool>(type: "INTEGER", nullable: false),
                    node_view_sync = table.Column<int>(type: "INTEGER", nullable: false),
                    node_commit_sync = table.Column<int>(type: "INTEGER", nullable: false),
                    node_sync_16_checksum = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    login_next_server = table.Column<int>(type: "INTEGER", nullable: false),
                    admin_email = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    login_require_password_change = table.Column<int>(type: "INTEGER", nullable: false),
                    server_key_PKCS8 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    server_cert_PKCS12 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    acme_account_key_PKCS8 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    acme_cert_pkcs12_pfx = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    acme_cert_version = table.Column<int>(type: "INTEGER", nullable: false),
                    acme_certificate_expiration_time = table.Column<long>(type: "INTEGER", nullable: false),
                    glow_event_index = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Only id is keyed, so nothing in the schema stops a second appData row;
                    // keeping a single row is up to the code that writes it.
                    table.PrimaryKey("PK_appData", x => x.id);
                });

            // The key column code is a plain INTEGER with no autoincrement, so every row must
            // carry an explicit, distinct code, as the seed rows below do.
            migrationBuilder.CreateTable(
                name: "data_sync",
                columns: table => new
                {
                    code = table.Column<int>(type: "INTEGER", nullable: false),
                    result = table.Column<int>(type: "INTEGER", nullable: false),
                    node_id = table.Column<int>(type: "INTEGER", nullable: false),
                    request_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    response_timestamp = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Inserting a code that is already present fails on this primary key rather
                    // than updating the existing row.
                    table.PrimaryKey("PK_data_sync", x => x.code);
                });

            // Rows are keyed by uuid, but the unique index created further down also forbids two
            // rows from sharing the same integer id.
            migrationBuilder.CreateTable(
                name: "known_network_nodes",
                columns: table => new
                {
                    uuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    id = table.Column<int>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    status = table.Column<int>(type: "INTEGER", nullable: false),
                    status_timestamp = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The uuid primary key is stored as TEXT, so lookups compare the GUID's text
                    // form.
                    table.PrimaryKey("PK_known_network_nodes", x => x.uuid);
                });

            // Each login attempt is a separate row with an autoincremented Id, so repeated
            // usernames and addresses are expected here.
            migrationBuilder.CreateTable(
                name: "login_history",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Username = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    IPAddress = table.Column<string>(type: "TEXT", maxLength: 16, nullable: false),
                    Successful = table.Column<bool>(type: "INTEGER", nullable: false),
                    LoginInitiatedTimestamp = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Uniqueness is enforced only on Id; the indexes on the other columns are
                    // added later and are all non-unique.
                    table.PrimaryKey("PK_login_history", x => x.Id);
                });

            // The column list omits id, so the autoincrement assigns it. BLOB columns are seeded
            // with empty byte arrays, the two PKCS text columns with empty strings, and
            // admin_email and node_sync_16_checksum with null.
            migrationBuilder.InsertData(
                table: "appData",
                columns: new[] { "ServerID", "acme_account_key_PKCS8", "acme_cert_pkcs12_pfx", "acme_cert_version", "acme_certificate_expiration_time", "admin_email", "glow_event_index", "login_next_server", "login_require_password_change", "node_connected", "node_id", "node_sync_16_checksum", "node_update_sync", "node_view_sync", "node_commit_sync", "server_cert_PKCS12", "server_key_PKCS8" },
                values: new object[] { new Guid("f270ec6c-36da-4fc8-8c3c-24469befb75f"), new byte[0], new byte[0], 40, 0L, null, 0L, -1, 0, false, -5, null, -1, -1, -1, "", "" });

            // The rectangular array inserts six rows in one call, and each inner row follows the
            // column order given just above. The row with code 5 starts with -1 in both timestamps
            // and in result, while the other rows start at 0.
            migrationBuilder.InsertData(
                table: "data_sync",
                columns: new[] { "code", "node_id", "request_timestamp", "response_timestamp", "result" },
                values: new object[,]
                {
                    { 5, 6050, -1L, -1L, -1 },
                    { 10, 6456, 0L, 0L, 1 },
                    { 15, 6584, 0L, 0L, 0 },
                    { 20, 6672, 0L, 0L, 0 },
                    { 30, 6720, 0L, 0L, 0 },
                    { 410, 645, 0L, 0L, 0 }
                });

            // Created after appData because its foreign key needs the principal table to exist.
            // Its internal_id key is TEXT without autoincrement, so callers must supply it.
            migrationBuilder.CreateTable(
                name: "oauth_client_pkcs8",
                columns: table => new
                {
                    internal_id = table.Column<string>(type: "TEXT", nullable: false),
                    content = table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: false),
                    expire_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    id = table.Column<int>(type: "INTEGER", nullable: false),
                    appDataId = table.Column<long>(type: "INTEGER", nullable: false),
                    version = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_oauth_client_pkcs8", x => x.internal_id);
                    // With Cascade, deleting an appData row also deletes every oauth_client_pkcs8
                    // row whose appDataId matches it.
                    table.ForeignKey(
                        name: "FK_oauth_client_pkcs8_appData_appDataId",
                        column: x => x.appDataId,
                        principalTable: "appData",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The unique flag makes an insert of a duplicate id fail even when the uuid differs.
            migrationBuilder.CreateIndex(
                name: "IX_known_network_nodes_id",
                table: "known_network_nodes",
                column: "id",
                unique: true);

            // Non-unique index that supports looking up all attempts from one address.
            migrationBuilder.CreateIndex(
                name: "IX_login_history_IPAddress",
                table: "login_history",
                column: "IPAddress");

            // Indexing the timestamp lets queries and cleanups over a time range avoid scanning
            // the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_login_history_LoginInitiatedTimestamp",
                table: "login_history",
                column: "LoginInitiatedTimestamp");

            migrationBuilder.CreateIndex(
                name: "IX_login_history_Username",
                table: "login_history",
                column: "Username");

            // Indexes the foreign key so cascade deletes and joins from appData do not need a full
            // table scan.
            migrationBuilder.CreateIndex(
                name: "IX_oauth_client_pkcs8_appDataId",
                table: "oauth_client_pkcs8",
                column: "appDataId");
        }

        /// <inheritdoc />
        private void Down_215(MigrationBuilder migrationBuilder)
        {
            // These first three tables have no foreign keys, so their relative drop order does not
            // matter. Dropping a table also removes its indexes.
            migrationBuilder.DropTable(
                name: "data_sync");

            migrationBuilder.DropTable(
                name: "known_network_nodes");

            migrationBuilder.DropTable(
                name: "login_history");

            // Must be dropped before appData, because it references appData through its foreign
            // key.
            migrationBuilder.DropTable(
                name: "oauth_client_pkcs8");

            migrationBuilder.DropTable(
                name: "appData");
        }
    }
}
