/*
 * Applies the SQLite schema step that creates the Metadatas table, where each row records a
 * device's identity and type details, its network address and port, a heartbeat duration as a
 * bucket number plus a microsecond value, and an optional response latency in the same form. Rows
 * are keyed by timestamp together with an integer id.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.Sqlite
{
    /// <inheritdoc />
    public partial class InitialMetricsSchema : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Timestamp is stored as TEXT with precision 6 because SQLite has no native date type.
            // The latency pair is nullable, so a row may lack it while heartbeat values stay
            // required.
            migrationBuilder.CreateTable(
                name: "Metadatas",
                columns: table => new
                {
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Timestamp = table.Column<DateTime>(type: "TEXT", precision: 6, nullable: false),
                    DeviceId = table.Column<string>(type: "TEXT", nullable: false),
                    DeviceTypeName = table.Column<string>(type: "TEXT", nullable: false),
                    DeviceTypeDisplayName = table.Column<string>(type: "TEXT", nullable: false),
                    DeviceTypeSystemImage = table.Column<string>(type: "TEXT", nullable: false),
                    NetworkAddress = table.Column<string>(type: "TEXT", nullable: false),
                    NetworkPort = table.Column<int>(type: "INTEGER", nullable: false),
                    HeartbeatDurationBucketNo = table.Column<int>(type: "INTEGER", nullable: false),
                    HeartbeatDurationValueMicroseconds = table.Column<double>(type: "REAL", nullable: false),
                    ResponseLatencyBucketNo = table.Column<int>(type: "INTEGER", nullable: true),
                    ResponseLatencyValueMicroseconds = table.Column<double>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    // With Timestamp first, the key orders rows by time. A MetadataId may repeat
                    // across timestamps, and only an identical pair is rejected.
                    table.PrimaryKey("PK_Entries_QESMEp", x => new { x.Timestamp, x.MetadataId });
                });
        }
    }
}
