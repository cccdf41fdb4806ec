/*
 * Builds one step of a schema migration for SQL Server: Up_103 creates the Config_System table,
 * and Down_103 drops it again. Both methods are private members of a partial class, so they run
 * only when another member of the same class calls them. Down_103 is the reverse of Up_103 and
 * assumes the table exists.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

/// <inheritdoc />
public partial class DropAppDataTables : Migration
{
    /// <inheritdoc />
    private void Up_103(MigrationBuilder migrationBuilder)
    {
        // Each column's type string sets its SQL Server storage. Columns declared as nvarchar(max)
        // or varbinary(max) are not capped by the database at the maxLength passed alongside them;
        // the cap holds only where the size is in the type string, as in nvarchar(32). Only the
        // fingerprint, internalCookieKeys, exceptionsJsonFile, string, maxMetricGlowAttempts and
        // workerPredictionTimeout columns accept null. The rest have no default, so every insert
        // must supply them.
        migrationBuilder.CreateTable(
            name: "Config_System",
            columns: table => new
            {
                id = table.Column<Guid>("uniqueidentifier", nullable: false),
                dbSchemaVersion = table.Column<long>("bigint", nullable: false),
                maxLogRecordsPerDynos = table.Column<int>("int", nullable: false),
                maxMessageLength = table.Column<int>("int", nullable: false),
                maxJobLifespanSec = table.Column<int>("int", nullable: false),
                deviceTimeoutSec = table.Column<int>("int", nullable: false),
                location = table.Column<long>("bigint", nullable: false),
                fingerprint = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                internalCookieKeys = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                animatedIntro = table.Column<int>("int", nullable: false),
                exceptionsJsonFile = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                reportMaxBytes = table.Column<long>("bigint", nullable: false),
                conesGyrateEnabled = table.Column<int>("int", nullable: false),
                maintenanceMode = table.Column<int>("int", nullable: false),
                darkMode = table.Column<int>("int", nullable: false),
                maxDynosPerUser = table.Column<int>("int", nullable: false),
                telegramBotUsername = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                autoSSLEnabled = table.Column<int>("int", nullable: false),
                defaultLetsEncryptProviderUrl = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                defaultLetsEncryptProviderUrlStaging = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                letsEncryptEmail = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                defaultDnsProvider = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                defaultWelbelioDNSManagerProviderUrl = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                defaultWelbelioDNSManagerApiKey = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                maxSingleReportSize = table.Column<long>("bigint", nullable: false),
                maxMetricGlowAttempts = table.Column<long>("bigint", nullable: true),
                reportBlacklistTimeout = table.Column<long>("bigint", nullable: false),
                pulseTimeout = table.Column<long>("bigint", nullable: false),
                workerProcessingTimeout = table.Column<long>("bigint", nullable: false),
                workerPredictionTimeout = table.Column<long>("bigint", nullable: true)
            },
            constraints: table =>
            {
                // The primary key on id makes id required and unique.
                table.PrimaryKey("PK_Config_System", x => x.id);
                // This adds a second unique constraint on the same id column under its own name,
                // so the table holds two uniqueness constraints on one column.
                table.UniqueConstraint("AK_Config_System_id", x => x.id);
            });
    }

    /// <inheritdoc />
    private void Down_103(MigrationBuilder migrationBuilder)
    {
        // Dropping the table also removes its constraints and every row, so data stored since
        // Up_103 is lost.
        migrationBuilder.DropTable(
            name: "Config_System");
    }
}
