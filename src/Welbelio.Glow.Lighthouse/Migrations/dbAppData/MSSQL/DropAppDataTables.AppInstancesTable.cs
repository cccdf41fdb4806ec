/*
 * Defines, as one part of a partial EF Core migration, how the AppInstances table is built on SQL
 * Server and removed again. Up_121 creates the table with a single-row-per-Guid key, and Down_121
 * drops it, undoing that step. Both methods are private, so they run only when other members of
 * the same partial class call them.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_121(MigrationBuilder migrationBuilder)
        {
            // Every column's SQL type is given as an explicit string, and that string is what the
            // generated DDL uses. So columns typed nvarchar(max) or varbinary(max) stay unbounded
            // in the database even though maxLength (for example 4096 or 16777216) is recorded
            // alongside. Only Draft, the certificate blobs, the string secrets, FileSystemRef and
            // ReportOptionsRef accept NULL; the other Ref columns and all int and bigint counters
            // are NOT NULL, so inserts must supply them.
            migrationBuilder.CreateTable(
                name: "AppInstances",
                columns: table => new
                {
                    Uid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    InstallationDate = table.Column<long>(type: "bigint", nullable: false),
                    InstanceVersion = table.Column<int>(type: "int", nullable: false),
                    ReportVersion = table.Column<int>(type: "int", nullable: false),
                    LicenseVersion = table.Column<int>(type: "int", nullable: false),
                    LoginLogoutLogRetentionDays = table.Column<int>(type: "int", nullable: false),
                    ConfigurationRevision = table.Column<long>(type: "bigint", nullable: false),
                    Draft = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    ClientCertificate = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    ClientCertificateSerial = table.Column<int>(type: "int", nullable: false),
                    Certificate = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    CertificateExpiration = table.Column<long>(type: "bigint", nullable: false),
                    CertificateSerial = table.Column<int>(type: "int", nullable: false),
                    RequestLogRetentionDays = table.Column<int>(type: "int", nullable: false),
                    AppLogRetentionDays = table.Column<int>(type: "int", nullable: false),
                    AuditLogRetentionDays = table.Column<int>(type: "int", nullable: false),
                    CertificatePassword = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    PrivateKeyVersion = table.Column<int>(type: "int", nullable: false),
                    PrivateKey = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    Hologram = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    CaptchaKeyLanding = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    CaptchaSecretLanding = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Pepper = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    PORT = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    CacheExpirationSeconds = table.Column<long>(type: "bigint", nullable: false),
                    FileSystemRef = table.Column<long>(type: "bigint", nullable: true),
                    UserOptionsRef = table.Column<long>(type: "bigint", nullable: false),
                    ApplicationOptionsRef = table.Column<long>(type: "bigint", nullable: false),
                    TransferDataRef = table.Column<long>(type: "bigint", nullable: false),
                    ReportOptionsRef = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // Uid is the only key or constraint declared here. The bigint Ref columns get
                    // no foreign keys or indexes from this call, so nothing in the table enforces
                    // what they point to.
                    table.PrimaryKey("PK_AppInstances", x => x.Uid);
                });
        }

        /// <inheritdoc />
        private void Down_121(MigrationBuilder migrationBuilder)
        {
            // Dropping the table removes every stored row, including certificates and keys, and
            // cannot be undone by running Up_121 again, which only recreates an empty table.
            migrationBuilder.DropTable(
                name: "AppInstances");
        }
    }
}
