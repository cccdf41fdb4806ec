/*
 * Creates the ApiClients table in the Glow schema as one step of the partial DropAppDataSchema
 * migration, using SQLite column types, with ApiKey as primary key and an extra index on that
 * column. The steps must run in order: the schema, then the table, then the index, because each
 * later step names something the earlier one created. Up_97 takes the MigrationBuilder it is given
 * and only queues operations on it; the SQL is generated and run when the migration is applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_97(MigrationBuilder migrationBuilder)
        {
            // The schema has to exist before CreateTable and CreateIndex, because both name "Glow"
            // as their schema.
            migrationBuilder.EnsureSchema(
                name: "Glow");

            // Guid keys are stored as TEXT, integer and long values as INTEGER, and byte arrays as
            // BLOB. Columns with nullable: false need a value on every insert, and the nullable
            // ones may be left as NULL.
            migrationBuilder.CreateTable(
                name: "ApiClients",
                schema: "Glow",
                columns: table => new
                {
                    ApiKey = table.Column<Guid>(type: "TEXT", nullable: false),
                    TrafficUsed = table.Column<long>(type: "INTEGER", nullable: false),
                    MonthlyTrafficQuotaHigh = table.Column<int>(type: "INTEGER", nullable: false),
                    MonthlyTrafficQuotaLow = table.Column<int>(type: "INTEGER", nullable: false),
                    RenewalDate = table.Column<int>(type: "INTEGER", nullable: false),
                    ExpirationDate = table.Column<int>(type: "INTEGER", nullable: false),
                    ApiClientLastUpdate = table.Column<long>(type: "INTEGER", nullable: false),
                    Settings = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    AvailableCertPFX = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    AvailableCertNames = table.Column<int>(type: "INTEGER", nullable: false),
                    CertificateChainPFX = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    HologramLastUpdate = table.Column<long>(type: "INTEGER", nullable: false),
                    ClientLastSuccessfulLogin = table.Column<int>(type: "INTEGER", nullable: false),
                    SDKGlassLastUpdate = table.Column<int>(type: "INTEGER", nullable: false),
                    DataCacheLifetimeHigh = table.Column<int>(type: "INTEGER", nullable: false),
                    DataCacheLifetimeLow = table.Column<int>(type: "INTEGER", nullable: false),
                    AllowedIpAddresses = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    GeoRestrictionCountriesAllowedLeft = table.Column<int>(type: "INTEGER", nullable: false),
                    AllowedOrigins = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    AllowedReferers = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    FailedLoginUpdateDate = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    SuccessfulLoginUpdateDate = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    Comments = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    Image = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    EmailIssueLightLastUpdate = table.Column<long>(type: "INTEGER", nullable: false),
                    NotificationUpdateLastUpdate = table.Column<long>(type: "INTEGER", nullable: true),
                    PermissionSetLastUpdate = table.Column<long>(type: "INTEGER", nullable: false),
                    ApiClientLastUpdateTableContents = table.Column<long>(type: "INTEGER", nullable: false),
                    ApiClientLastUpdateTableRoutes = table.Column<long>(type: "INTEGER", nullable: false),
                    ApiClientLastUpdateFLpermissions = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key makes each ApiKey unique and non-null, so inserting a second
                    // row with an existing ApiKey fails.
                    table.PrimaryKey("PK_ApiClients", x => x.ApiKey);
                });

            // This is a separate index named "ApiKey" on the same column. It is not marked unique,
            // and it can only be created after the table exists, so it comes last.
            migrationBuilder.CreateIndex(
                name: "ApiKey",
                schema: "Glow",
                table: "ApiClients",
                column: "ApiKey");
        }
    }
}
