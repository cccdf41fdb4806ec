#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using global::System;
    using global::System.Collections.Generic;
    using global::Microsoft.EntityFrameworkCore.Infrastructure;
    using global::Microsoft.EntityFrameworkCore.Migrations;
    using global::Microsoft.EntityFrameworkCore.Metadata;
    using global::Welbelio.Glow.Lighthouse.AppDataDatabase;

    public partial class DropAppDataSchema : Migration
    {
        /// <summary>
        /// Only records a create-table operation on migrationBuilder; nothing reaches the database
        /// until EF Core applies the built migration.
        /// </summary>
        private void Up_DropAppDataSchema_Sqlite(MigrationBuilder migrationBuilder)
        {
            // Column types are SQLite storage affinities: Guid goes to TEXT, long and int
            // (including the logging-enabled flags) go to INTEGER, and byte arrays go to BLOB.
            // SQLite does not enforce maxLength, so limits such as 16777216 bytes for the
            // compressed blobs travel with the operation but are not checked by the database.
            // Non-nullable columns need a value on every insert. LastCrash_Type and
            // CachedMetricHistory_Latest5minMemoryMetricId are the only nullable integer columns.
            migrationBuilder.CreateTable(
                name: "Applications",
                columns: table => new
                {
                    uuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    mid = table.Column<long>(type: "INTEGER", nullable: false),
                    Status = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    MetricsStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    MetricsAlertsStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    LogSettingsMid = table.Column<long>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    CompressedLastPayload = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    EdgeProxyIncomingCounter = table.Column<int>(type: "INTEGER", nullable: false),
                    CompressedLastState = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    MetricsImplantMetadata_Since = table.Column<long>(type: "INTEGER", nullable: false),
                    EdgeProxyOutgoingCounter = table.Column<int>(type: "INTEGER", nullable: false),
                    activeStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    IsFrontendLoggingEnabled = table.Column<int>(type: "INTEGER", nullable: false),
                    IsBackendLoggingEnabled = table.Column<int>(type: "INTEGER", nullable: false),
                    MetricsImplantMetadata_GlowServiceVersion = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    MetricsImplantMetadata_ProcessorCount = table.Column<int>(type: "INTEGER", nullable: false),
                    MetricsImplantMetadata_OS = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    MetricsImplantMetadata_Distro = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    MetricsImplantMetadata_Architecture = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    MetricsImplantMetadata_OSVersion = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    MetricsImplantMetadata_DistroVersion = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    MetricsImplantMetadata_GlowServiceUUID = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    LastCrash_When = table.Column<long>(type: "INTEGER", nullable: false),
                    LastCrash_Type = table.Column<long>(type: "INTEGER", nullable: true),
                    CachedMetricHistory_LatestCPUMetricId = table.Column<long>(type: "INTEGER", nullable: false),
                    CachedMetricHistory_Latest5minCPUMetricId = table.Column<long>(type: "INTEGER", nullable: false),
                    CachedMetricHistory_LatestMemoryMetricId = table.Column<long>(type: "INTEGER", nullable: false),
                    CachedMetricHistory_Latest5minMemoryMetricId = table.Column<long>(type: "INTEGER", nullable: true),
                },
                constraints: table =>
                {
                    // uuid alone forms the key PK_Applications, so no two rows can share a GUID;
                    // mid is outside the key and gets no uniqueness constraint here.
                    table.PrimaryKey("PK_Applications", x => x.uuid);
                });
        }
    }
}
#pragma warning restore CA1814 // Prefer jagged arrays over multidimensional
