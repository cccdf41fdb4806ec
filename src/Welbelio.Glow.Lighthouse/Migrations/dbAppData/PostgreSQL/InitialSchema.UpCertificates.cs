/*
 * Creates the PostgreSQL "Certificates" table as a private step of the partial InitialSchema
 * migration. The step runs only when called with a MigrationBuilder, which records the
 * create-table operation for the migration to apply. Each column's PostgreSQL type, length limit
 * and nullability are fixed here, and the primary key is set on CertificateID.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using System;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Lighthouse.AppDataDatabase;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_159(MigrationBuilder migrationBuilder)
        {
            // The returned table builder is discarded because no indexes or foreign keys are added
            // to it. Each string column pairs maxLength with a matching "character varying(n)", so
            // PostgreSQL rejects longer values. For example, a CertificateHash longer than 32
            // characters fails on insert. CertificateID has no default value, so every insert must
            // supply the uuid. SubjectNames uses the PostgreSQL array type bigint[]. Most
            // time-like columns are plain bigint, and only CreationDate is a "timestamp with time
            // zone".
            _ = migrationBuilder.CreateTable(
                name: "Certificates",
                columns: table => new
                {
                    CertificateID = table.Column<Guid>(type: "uuid", nullable: false),
                    ExpirationDateOffset = table.Column<long>(type: "bigint", nullable: false),
                    HostID = table.Column<int>(type: "integer", nullable: false),
                    Version = table.Column<int>(type: "integer", nullable: false),
                    DefaultCertificate = table.Column<int>(type: "integer", nullable: false),
                    CommonName = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    Version_dbAppData = table.Column<long>(type: "bigint", nullable: false),
                    CertificateHash = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    PrivateKeyHash = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    CertificatePfx = table.Column<string>(type: "character varying(32768)", maxLength: 32768, nullable: true),
                    RequestVersion = table.Column<int>(type: "integer", nullable: false),
                    LastUpdated = table.Column<long>(type: "bigint", nullable: true),
                    ExpirationDate = table.Column<long>(type: "bigint", nullable: true),
                    SubjectNames = table.Column<long[]>(type: "bigint[]", nullable: true),
                    Enabled = table.Column<bool>(type: "boolean", nullable: false),
                    Remove = table.Column<bool>(type: "boolean", nullable: false),
                    Generation = table.Column<long>(type: "bigint", nullable: false),
                    ChallengePath = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    LastChallengeTry = table.Column<long>(type: "bigint", nullable: false),
                    LastOrderTry = table.Column<long>(type: "bigint", nullable: true),
                    DNSChallenged = table.Column<long>(type: "bigint", nullable: false),
                    Validated = table.Column<long>(type: "bigint", nullable: false),
                    CertificateGenerated = table.Column<long>(type: "bigint", nullable: false),
                    CreationDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    // The explicitly named key on CertificateID alone makes PostgreSQL build a
                    // unique index on it, so an insert that repeats an existing CertificateID
                    // fails.
                    _ = table.PrimaryKey("PK_Certificates", x => x.CertificateID);
                });
        }
    }
}
