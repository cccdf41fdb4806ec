/*
 * Defines the PostgreSQL "DomainNames" table in the "AppData" schema as part of the InitialSchema
 * migration's schema-building steps. The private Up_200 helper receives the migration's
 * MigrationBuilder and queues a single CreateTable operation on it, so the table is only created
 * when the code that owns that builder invokes this helper. Nullable reference checking is turned
 * off for the file.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_200(MigrationBuilder migrationBuilder)
        {
            // Each column's CLR type is paired with an explicit PostgreSQL store type, so the DDL
            // does not depend on provider defaults: string columns with maxLength become
            // "character varying(n)", and a longer value is rejected by the database. Value-type
            // columns with nullable: false hold no NULLs. Logs maps a long[] to the
            // PostgreSQL-specific bigint[] array type. CreationTime uses "timestamp with time
            // zone", which under Npgsql generally expects DateTime values of Utc kind.
            migrationBuilder.CreateTable(
                name: "DomainNames",
                schema: "AppData",
                columns: table => new
                {
                    CertManagerExecutionId = table.Column<Guid>(type: "uuid", nullable: false),
                    FiberCertManagerFiberId = table.Column<long>(type: "bigint", nullable: false),
                    GrpcApiPort = table.Column<int>(type: "integer", nullable: false),
                    GrpcClientDomainAID = table.Column<int>(type: "integer", nullable: false),
                    GrpcClientDomainBID = table.Column<int>(type: "integer", nullable: false),
                    HttpServerTls = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    LetsEncryptAccountEmailVault = table.Column<long>(type: "bigint", nullable: false),
                    SPPassword = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    SPUsername = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    SelfSignedCertPassword = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    TempSWRSelfSignedCertExpiration = table.Column<int>(type: "integer", nullable: false),
                    TempSWRSelfSignedCertRefPPV = table.Column<long>(type: "bigint", nullable: true),
                    TempSWRSelfSignedCertVPV = table.Column<long>(type: "bigint", nullable: true),
                    Logs = table.Column<long[]>(type: "bigint[]", nullable: true),
                    Enabled = table.Column<bool>(type: "boolean", nullable: false),
                    UseStagingServer = table.Column<bool>(type: "boolean", nullable: false),
                    UniqueId = table.Column<long>(type: "bigint", nullable: false),
                    ACMEChallengeProvider = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    ExtendCooldownDays = table.Column<long>(type: "bigint", nullable: false),
                    IncreaseDomainTotalCooldownHours = table.Column<long>(type: "bigint", nullable: true),
                    IncreaseDomainTotalCooldownMonths = table.Column<long>(type: "bigint", nullable: false),
                    IssueLocalCooldownHours = table.Column<long>(type: "bigint", nullable: false),
                    RenewLimitMonths = table.Column<long>(type: "bigint", nullable: false),
                    CreationTime = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                });
        }
    }
}
