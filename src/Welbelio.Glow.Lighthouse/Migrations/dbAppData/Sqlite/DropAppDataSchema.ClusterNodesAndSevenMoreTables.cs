/*
 * Builds eight SQLite tables in one step and removes the same eight tables in the reverse step,
 * using Entity Framework Core's MigrationBuilder. Up_99 records one CreateTable operation per
 * table, and Down_99 records one matching DropTable per table. The two methods share no state:
 * each only adds operations to the builder it is handed, and the operations run in the order they
 * were added. No table declares a foreign key or index here, so neither method depends on the
 * order of its tables. Both methods are private, so only code inside this partial class can call
 * them.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using System;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <summary>
        /// Records the create operations for all eight tables in one pass. Each call adds to the
        /// pending operations on migrationBuilder and changes nothing in the database directly.
        /// Every column is declared non-nullable except ClusterNodes.last_tls_status and
        /// TLSNodes.active, so inserts that leave any other column null are rejected by the NOT
        /// NULL constraint. Each SQLite column type is given explicitly as TEXT, INTEGER or BLOB.
        /// The CLR type (int, long, bool, Guid, string, byte[]) decides how Entity Framework
        /// converts values on read and write.
        /// </summary>
        private void Up_99(MigrationBuilder migrationBuilder)
        {
            // Keyed by a Guid that SQLite holds as TEXT, so the application must supply the id;
            // nothing here generates it. The maxLength values on TEXT columns (for example 262144
            // for the two Serialized columns, that is 256 × 1024) are part of the model only.
            // SQLite does not enforce a length on TEXT, so longer strings are not rejected by the
            // database itself.
            migrationBuilder.CreateTable(
                name: "ClusterNodes",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    last_contact = table.Column<long>(type: "INTEGER", nullable: false),
                    last_status_update = table.Column<int>(type: "INTEGER", nullable: false),
                    last_tls_status = table.Column<int>(type: "INTEGER", nullable: true),
                    pending_requests = table.Column<int>(type: "INTEGER", nullable: false),
                    served_requests = table.Column<int>(type: "INTEGER", nullable: false),
                    queued_requests = table.Column<int>(type: "INTEGER", nullable: false),
                    load_time_elapsed = table.Column<long>(type: "INTEGER", nullable: false),
                    address = table.Column<string>(type: "TEXT", maxLength: 46, nullable: false),
                    port = table.Column<int>(type: "INTEGER", nullable: false),
                    machine_name = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    version = table.Column<string>(type: "TEXT", maxLength: 16, nullable: false),
                    last_heartbeat_response = table.Column<long>(type: "INTEGER", nullable: false),
                    last_status_request = table.Column<long>(type: "INTEGER", nullable: false),
                    last_failed_status_request = table.Column<long>(type: "INTEGER", nullable: false),
                    SerializedServices = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    SerializedLastStatusResponse = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    operating_system = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    kernel = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    last_exception_data = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    cpu_load = table.Column<int>(type: "INTEGER", nullable: false),
                    ram_total = table.Column<int>(type: "INTEGER", nullable: false),
                    ram_available = table.Column<int>(type: "INTEGER", nullable: false),
                    uptime = table.Column<long>(type: "INTEGER", nullable: false),
                    status_exact_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    microsecond_precision = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key on id is the only uniqueness rule on this table. Inserting a
                    // second row with the same Guid fails with a constraint error.
                    table.PrimaryKey("PK_ClusterNodes", x => x.id);
                });

            // The Sqlite:Autoincrement annotation makes id an INTEGER PRIMARY KEY AUTOINCREMENT
            // column, so SQLite assigns increasing ids and does not reuse the id of a deleted row.
            // total_bytes and bytes_remaining are INTEGER columns that SQLite stores as up to
            // 64-bit values, but they are mapped to int, so Entity Framework reads them back as
            // 32-bit values.
            migrationBuilder.CreateTable(
                name: "Drives",
                columns: table => new
                {
                    id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    drive_name = table.Column<string>(type: "TEXT", nullable: false),
                    total_bytes = table.Column<int>(type: "INTEGER", nullable: false),
                    bytes_remaining = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Drives", x => x.id);
                });

            // Unlike ClusterNodes, this table is keyed on node_id rather than an id column. The
            // time-like columns here mix int (uptime, last_connected, last_status_received,
            // last_status_request) and long (status_exact_timestamp, microsecond_precision).
            // SQLite stores all of them as INTEGER, so only the CLR type limits their range.
            migrationBuilder.CreateTable(
                name: "GlowNodeInfos",
                columns: table => new
                {
                    node_id = table.Column<Guid>(type: "TEXT", maxLength: 32, nullable: false),
                    instance_id = table.Column<int>(type: "INTEGER", nullable: false),
                    current_port = table.Column<int>(type: "INTEGER", nullable: false),
                    maximum_port = table.Column<int>(type: "INTEGER", nullable: false),
                    process_id = table.Column<int>(type: "INTEGER", nullable: false),
                    fiber_type = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    listen_ip = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    listen_port = table.Column<int>(type: "INTEGER", nullable: false),
                    ip = table.Column<string>(type: "TEXT", maxLength: 46, nullable: false),
                    port = table.Column<int>(type: "INTEGER", nullable: false),
                    machine_name = table.Column<string>(type: "TEXT", nullable: false, maxLength: 256),
                    version = table.Column<string>(type: "TEXT", nullable: false, maxLength: 16),
                    authorized_key = table.Column<string>(type: "TEXT", nullable: false, maxLength: 32),
                    uptime = table.Column<int>(type: "INTEGER", nullable: false),
                    last_connected = table.Column<int>(type: "INTEGER", nullable: false),
                    last_status_received = table.Column<int>(type: "INTEGER", nullable: false),
                    last_status_request = table.Column<int>(type: "INTEGER", nullable: false),
                    operating_system = table.Column<string>(type: "TEXT", nullable: false, maxLength: 32),
                    kernel = table.Column<string>(type: "TEXT", nullable: false, maxLength: 32),
                    last_exception_data = table.Column<string>(type: "TEXT", nullable: false, maxLength: 1024),
                    cpu_load = table.Column<int>(type: "INTEGER", nullable: false),
                    ram_total = table.Column<int>(type: "INTEGER", nullable: false),
                    ram_available = table.Column<int>(type: "INTEGER", nullable: false),
                    status_exact_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    microsecond_precision = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // node_id is the primary key, so each node Guid can have at most one row in
                    // this table.
                    table.PrimaryKey("PK_GlowNodeInfos", x => x.node_id);
                });

            // Keyed on authorized_key, a TEXT column that GlowNodeInfos also carries. No foreign
            // key links the two tables, so nothing in the schema requires a
            // GlowNodeInfos.authorized_key value to exist here. allow_other_ips is a bool stored
            // in an INTEGER column, which Entity Framework writes as 0 or 1.
            migrationBuilder.CreateTable(
                name: "GlowNodeMiddleauthData",
                columns: table => new
                {
                    authorized_key = table.Column<string>(type: "TEXT", nullable: false, maxLength: 32),
                    username = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    password = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    realm = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    fiber_type = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    fiber_execution_owner = table.Column<long>(type: "INTEGER", nullable: false),
                    fiber_execution_group = table.Column<long>(type: "INTEGER", nullable: false),
                    listen_ip = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    min_port = table.Column<int>(type: "INTEGER", nullable: false),
                    max_port = table.Column<int>(type: "INTEGER", nullable: false),
                    allow_other_ips = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // With a TEXT primary key, SQLite compares keys using its default binary
                    // collation. Keys that differ only in letter case therefore count as distinct
                    // rows.
                    table.PrimaryKey("PK_GlowNodeMiddleauthData", x => x.authorized_key);
                });

            // Has the same column set as RootCertificates. parent_certificate_id is a plain
            // non-nullable INTEGER with no foreign key, so the schema neither checks that the
            // parent row exists nor allows a missing parent to be stored as null. The key, csr and
            // certificate columns are BLOBs with a model maxLength of 16777216 bytes (16 × 1024 ×
            // 1024).
            migrationBuilder.CreateTable(
                name: "IntermediateCertificates",
                columns: table => new
                {
                    id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    common_name = table.Column<string>(type: "TEXT", nullable: false),
                    name = table.Column<string>(type: "TEXT", nullable: false),
                    key = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: false),
                    csr = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: false),
                    certificate = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: false),
                    parent_certificate_id = table.Column<int>(type: "INTEGER", nullable: false),
                    valid_to_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    valid_from_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    last_check = table.Column<int>(type: "INTEGER", nullable: false),
                    last_check_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    next_check_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    active = table.Column<int>(type: "INTEGER", nullable: false),
                    serial_number = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The autoincrement id is the only key. No unique constraint is placed on
                    // common_name, name or serial_number, so duplicates in those columns are
                    // accepted.
                    table.PrimaryKey("PK_IntermediateCertificates", x => x.id);
                });

            // Holds fewer columns than the other two certificate tables: there is no csr, parent
            // link or check schedule, and add_timestamp is extra. Validity bounds are stored as
            // long INTEGER timestamps in valid_from_timestamp and valid_to_timestamp.
            migrationBuilder.CreateTable(
                name: "LetsEncryptCertificates",
                columns: table => new
                {
                    id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    common_name = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    certificate = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: false),
                    key = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: false),
                    valid_from_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    valid_to_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    add_timestamp = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LetsEncryptCertificates", x => x.id);
                });

            // Defined column for column like IntermediateCertificates, including
            // parent_certificate_id. Rows in the two tables are told apart only by which table
            // they sit in.
            migrationBuilder.CreateTable(
                name: "RootCertificates",
                columns: table => new
                {
                    id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    common_name = table.Column<string>(type: "TEXT", nullable: false),
                    name = table.Column<string>(type: "TEXT", nullable: false),
                    key = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: false),
                    csr = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: false),
                    certificate = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: false),
                    parent_certificate_id = table.Column<int>(type: "INTEGER", nullable: false),
                    valid_to_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    valid_from_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    last_check = table.Column<int>(type: "INTEGER", nullable: false),
                    last_check_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    next_check_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    active = table.Column<int>(type: "INTEGER", nullable: false),
                    serial_number = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RootCertificates", x => x.id);
                });

            // Keyed by an application-supplied Guid stored as TEXT, like ClusterNodes.
            // acme_certificate_id is a non-nullable INTEGER with no foreign key to
            // LetsEncryptCertificates or any other table. active is nullable here, whereas the
            // certificate tables declare active as NOT NULL, so code reading it must handle null.
            migrationBuilder.CreateTable(
                name: "TLSNodes",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    description = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    group_name = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    common_name = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    acme_certificate_id = table.Column<int>(type: "INTEGER", nullable: false),
                    active = table.Column<int>(type: "INTEGER", nullable: true),
                    last_status = table.Column<int>(type: "INTEGER", nullable: false),
                    preferred_status = table.Column<int>(type: "INTEGER", nullable: false),
                    last_sni_usage = table.Column<long>(type: "INTEGER", nullable: false),
                    last_request = table.Column<long>(type: "INTEGER", nullable: false),
                    load_time_elapsed = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key on id is the only constraint on this table.
                    table.PrimaryKey("PK_TLSNodes", x => x.id);
                });
        }

        /// <summary>
        /// Reverses Up_99 by dropping the same eight tables, which deletes every row they hold.
        /// Because no table here references another through a foreign key, any drop order works.
        /// Each DropTable fails at run time if its table does not exist, so this method assumes
        /// Up_99's tables are all present.
        /// </summary>
        private void Down_99(MigrationBuilder migrationBuilder)
        {
            // The first drop. The remaining drops follow in the same alphabetical order the tables
            // were created in.
            migrationBuilder.DropTable(
                name: "ClusterNodes");

            migrationBuilder.DropTable(
                name: "Drives");

            migrationBuilder.DropTable(
                name: "GlowNodeInfos");

            migrationBuilder.DropTable(
                name: "GlowNodeMiddleauthData");

            migrationBuilder.DropTable(
                name: "IntermediateCertificates");

            migrationBuilder.DropTable(
                name: "LetsEncryptCertificates");

            migrationBuilder.DropTable(
                name: "RootCertificates");

            // TLSNodes is dropped last. Its acme_certificate_id is not a foreign key, so dropping
            // LetsEncryptCertificates before it does not fail.
            migrationBuilder.DropTable(
                name: "TLSNodes");
        }
    }
}
