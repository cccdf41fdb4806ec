/*
 * Defines the App_Configuration table for a SQLite application-data database, as one part of a
 * partial migration class. Up_142 creates the table with an auto-increment key and one settings
 * column per property. Down_142 drops it again, so the two calls undo each other.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_142(MigrationBuilder migrationBuilder)
        {
            // SQLite stores every integer-typed column here, including the long ports and the bool
            // PhotonSchedule, as INTEGER. The Guid NodeId is stored as TEXT. SQLite does not
            // enforce maxLength on TEXT or BLOB, so those limits live only in the EF model. Only
            // the string and byte-array columns accept null. Any new non-null column added to an
            // existing table needs a default value.
            migrationBuilder.CreateTable(
                name: "App_Configuration",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    NodeId = table.Column<Guid>(type: "TEXT", nullable: false),
                    AutoStart = table.Column<int>(type: "INTEGER", nullable: false),
                    AutoLaunchWebUI = table.Column<int>(type: "INTEGER", nullable: false),
                    PhotonSchedule = table.Column<bool>(type: "INTEGER", nullable: false),
                    PhotonCacheExpiration = table.Column<int>(type: "INTEGER", nullable: false),
                    NetworkScanTimeout = table.Column<int>(type: "INTEGER", nullable: false),
                    TelemetryName = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    TelemetryIntervalSec = table.Column<int>(type: "INTEGER", nullable: false),
                    TelemetryVerificationDir = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ICAProvider = table.Column<int>(type: "INTEGER", nullable: false),
                    TelemetryLogFileDir = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    TelemetryCURLProxy = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    TelemetryCACert = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    TelemetryCert = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ServerDefinitionsPort = table.Column<int>(type: "INTEGER", nullable: false),
                    ServerClientIPForwardingPort = table.Column<long>(type: "INTEGER", nullable: false),
                    ServerStreamServicePort = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table => table.PrimaryKey("PK_App_Configuration", x => x.Id));
        }

        /// <inheritdoc />
        private void Down_142(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every stored configuration row with it, so rolling back
            // this step loses that data.
            migrationBuilder.DropTable(
                name: "App_Configuration");
        }
    }
}
