/*
 * Creates and removes the PostgreSQL certificates table as a private step of the InitialSchema
 * migration. Up_67 builds the table with its columns and primary key, and Down_67 reverses it by
 * dropping the whole table. Both are private, so they take effect only when called from within the
 * InitialSchema class.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_67(MigrationBuilder migrationBuilder)
        {
            // Date-like columns are stored as bigint, and the varchar lengths are enforced by
            // PostgreSQL, so a domains value of 4097 characters is rejected. The bytea columns
            // carry no length in their type, so the 16777216-byte maxLength exists only in the
            // model. Only the string and byte-array columns, plus enableAutoRenewal and
            // renewalLastErrorMessage, allow NULL. Every other column must get a value on insert.
            migrationBuilder.CreateTable(
                name: "certificates",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    dateAdded = table.Column<long>(type: "bigint", nullable: false),
                    status = table.Column<int>(type: "integer", nullable: false),
                    challenge_type = table.Column<int>(type: "integer", nullable: false),
                    provider = table.Column<int>(type: "integer", nullable: false),
                    cert_type = table.Column<int>(type: "integer", nullable: false),
                    validFromDate = table.Column<long>(type: "bigint", nullable: false),
                    domains = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    account_key = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    cert_key = table.Column<int>(type: "integer", nullable: false),
                    csr_key_part = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    expirationDate = table.Column<long>(type: "bigint", nullable: false),
                    domainPath = table.Column<int>(type: "integer", nullable: false),
                    key = table.Column<int>(type: "integer", nullable: false),
                    dns_cf_account_key = table.Column<int>(type: "integer", nullable: false),
                    dns_cf_zone_key = table.Column<int>(type: "integer", nullable: false),
                    dns_cf_record_keys = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    dns_cf_token = table.Column<int>(type: "integer", nullable: false),
                    i_sCertificateChain = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    i_sResponseData = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    i_sLocation = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    i_sContent = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    i_sToken = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    i_Exception = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    ts = table.Column<long>(type: "bigint", nullable: false),
                    enableAutoRenewal = table.Column<long>(type: "bigint", nullable: true),
                    renewalDaysBefore = table.Column<long>(type: "bigint", nullable: false),
                    lastRenewalAttempt = table.Column<long>(type: "bigint", nullable: false),
                    renewalStatus = table.Column<long>(type: "bigint", nullable: false),
                    renewalLastErrorMessage = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the uuid id column alone. No database default is declared for it,
                    // so each inserted row must carry its own id, and a duplicate id fails the
                    // insert.
                    table.PrimaryKey("PK_certificates", x => x.id);
                });
        }

        /// <inheritdoc />
        private void Down_67(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every stored certificate row along with PK_certificates,
            // so running Down_67 after data exists loses that data.
            migrationBuilder.DropTable(
                name: "certificates");
        }
    }
}
