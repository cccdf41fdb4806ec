/*
 * Creates the SQLite Entries table, where each row holds one set of resource readings for a
 * timestamp and metadata id. Up runs when this migration is applied, and the DbContext attribute
 * binds it to the SQLite metrics context. The Migration attribute gives it the id that the
 * migrations history uses to record it as applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.Sqlite
{
    /// <inheritdoc />
    [DbContext(typeof(dbMetricsSchemaContext_Sqlite))]
    [Migration("20250105231350_v0")]
    public partial class InitialMetricsSchema : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only Timestamp and MetadataId are required. Every reading column allows null, so a
            // row can carry any subset of CPU, memory, network, disk, port or file-descriptor
            // values. SQLite has no separate date or width-specific number types, so DateTime is
            // stored as TEXT, int and long both become INTEGER, and double becomes REAL.
            migrationBuilder.CreateTable(
                name: "Entries",
                columns: table => new
                {
                    Timestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    CPUUsage = table.Column<double>(type: "REAL", nullable: true),
                    TotalCPUUsage = table.Column<double>(type: "REAL", nullable: true),
                    MemoryUsage = table.Column<double>(type: "REAL", nullable: true),
                    NetworkRxBytes = table.Column<long>(type: "INTEGER", nullable: true),
                    NetworkRxPackets = table.Column<long>(type: "INTEGER", nullable: true),
                    NetworkRxErrors = table.Column<long>(type: "INTEGER", nullable: true),
                    NetworkRxDropped = table.Column<long>(type: "INTEGER", nullable: true),
                    NetworkTxBytes = table.Column<long>(type: "INTEGER", nullable: true),
                    NetworkTxPackets = table.Column<long>(type: "INTEGER", nullable: true),
                    NetworkTxErrors = table.Column<long>(type: "INTEGER", nullable: true),
                    NetworkTxDropped = table.Column<long>(type: "INTEGER", nullable: true),
                    DiskRead = table.Column<long>(type: "INTEGER", nullable: true),
                    DiskWrite = table.Column<long>(type: "INTEGER", nullable: true),
                    DiskUsage = table.Column<double>(type: "REAL", nullable: true),
                    DiskSectors = table.Column<int>(type: "INTEGER", nullable: true),
                    DiskBlocks = table.Column<int>(type: "INTEGER", nullable: true),
                    PortsProxyRx = table.Column<long>(type: "INTEGER", nullable: true),
                    PortsProxyTx = table.Column<long>(type: "INTEGER", nullable: true),
                    FileDescriptorsActive = table.Column<long>(type: "INTEGER", nullable: true),
                    FileDescriptorsClosed = table.Column<long>(type: "INTEGER", nullable: true),
                    FileDescriptorsOpen = table.Column<long>(type: "INTEGER", nullable: true),
                    FileDescriptors = table.Column<long>(type: "INTEGER", nullable: true),
                    PerServiceCPUUsage = table.Column<double>(type: "REAL", nullable: true),
                    PerServiceMemoryUsage = table.Column<double>(type: "REAL", nullable: true),
                    TrafficRx = table.Column<double>(type: "REAL", nullable: true),
                    TrafficTx = table.Column<double>(type: "REAL", nullable: true),
                    DiskLoad = table.Column<double>(type: "REAL", nullable: true),
                    DiskSpaceUsage = table.Column<double>(type: "REAL", nullable: true),
                    DiskStorageUsage = table.Column<double>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key makes the pair of Timestamp and MetadataId unique. For
                    // example, a second row for metadata id 3 at a timestamp that already has a
                    // row for id 3 fails with a constraint error, while id 4 at that same
                    // timestamp is accepted. Because Timestamp comes first, the key's index is
                    // ordered by time, then by metadata id.
                    table.PrimaryKey("PK_Entries_QE", x => new { x.Timestamp, x.MetadataId });
                });
        }
    }
}
