/*
 * Defines, within the partial migration class, a private step that creates the Entries metrics
 * table on SQL Server. The step only receives a MigrationBuilder and records operations on it.
 * Nothing runs against the database until the migration framework applies those recorded
 * operations. Because the method is private and not an override, it takes effect only when another
 * member of the class calls it with the builder in use.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MSSQL
{
    /// <inheritdoc />
    public partial class AddEntriesPrimaryKey : Migration
    {
        /// <inheritdoc />
        private void Up_8(MigrationBuilder migrationBuilder)
        {
            // Only Timestamp and MetadataId are declared non-nullable, and every other column
            // allows NULL. A sample can therefore carry any subset of readings, for example a row
            // holding just a timestamp, a metadata id and CPU = 12.5, with the rest left NULL. The
            // CLR types map to SQL Server types as DateTime to datetime2, long to bigint, int to
            // int and double to float. Counters and byte totals are thus 64-bit, while request and
            // hologram totals are 32-bit.
            migrationBuilder.CreateTable(
                name: "Entries",
                columns: table => new
                {
                    Timestamp = table.Column<DateTime>(type: "datetime2", nullable: false),
                    MetadataId = table.Column<int>(type: "int", nullable: false),
                    Memory = table.Column<long>(type: "bigint", nullable: true),
                    CPU = table.Column<double>(type: "float", nullable: true),
                    PeerCount = table.Column<int>(type: "int", nullable: true),
                    InboundTrafficKBPS = table.Column<long>(type: "bigint", nullable: true),
                    OutboundTrafficKBPS = table.Column<long>(type: "bigint", nullable: true),
                    FiberUptimeSeconds = table.Column<long>(type: "bigint", nullable: true),
                    DiskAvailableSpace = table.Column<long>(type: "bigint", nullable: true),
                    DiskFreeSpace = table.Column<long>(type: "bigint", nullable: true),
                    DiskTotalSpace = table.Column<long>(type: "bigint", nullable: true),
                    DiskUsedSpace = table.Column<long>(type: "bigint", nullable: true),
                    FiberHTTPInboundTrafficKBPS = table.Column<long>(type: "bigint", nullable: true),
                    FiberHTTPOutboundTrafficKBPS = table.Column<long>(type: "bigint", nullable: true),
                    FiberHTTPAverageResponseTimeMS = table.Column<double>(type: "float", nullable: true),
                    FiberHTTPTotalAPIRequests = table.Column<int>(type: "int", nullable: true),
                    FiberHTTPTotalHolograms = table.Column<int>(type: "int", nullable: true),
                    FiberHTTPGETAverageResponseTimeMS = table.Column<double>(type: "float", nullable: true),
                    FiberHTTPPUTAverageResponseTimeMS = table.Column<double>(type: "float", nullable: true),
                    FiberHTTPPOSTAverageResponseTimeMS = table.Column<double>(type: "float", nullable: true),
                    FiberHTTPDELETEAverageResponseTimeMS = table.Column<double>(type: "float", nullable: true),
                    FiberHTTPTotalGETRequests = table.Column<int>(type: "int", nullable: true),
                    FiberHTTPTotalPUTRequests = table.Column<int>(type: "int", nullable: true),
                    FiberHTTPTotalPOSTRequests = table.Column<int>(type: "int", nullable: true),
                    FiberHTTPTotalDELETERequests = table.Column<int>(type: "int", nullable: true),
                    FiberLogsReadCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberLogsWriteCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberKvDbReadCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberKvDbReadBytes = table.Column<long>(type: "bigint", nullable: true),
                    FiberKvDbWriteCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberKvDbWriteBytes = table.Column<long>(type: "bigint", nullable: true),
                    FiberStDbReadCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberStDbReadBytes = table.Column<long>(type: "bigint", nullable: true),
                    FiberStDbWriteCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberStDbWriteBytes = table.Column<long>(type: "bigint", nullable: true),
                    FiberTsDbReadCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberTsDbReadBytes = table.Column<long>(type: "bigint", nullable: true),
                    FiberTsDbWriteCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberTsDbWriteBytes = table.Column<long>(type: "bigint", nullable: true),
                    FiberDFileReadCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberDFileReadBytes = table.Column<long>(type: "bigint", nullable: true),
                    FiberFileReadCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberFileReadBytes = table.Column<long>(type: "bigint", nullable: true),
                    FiberFileWriteCount = table.Column<long>(type: "bigint", nullable: true),
                    FiberFileWriteBytes = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key makes the pair of Timestamp and MetadataId unique. A
                    // second row with the same time and the same MetadataId fails on insert, while
                    // the same time under a different MetadataId is accepted. The key columns must
                    // stay non-nullable, and any later operation that drops or renames this key
                    // has to use the name PK_Entries_QS.
                    table.PrimaryKey("PK_Entries_QS", x => new { x.Timestamp, x.MetadataId });
                });
        }
    }
}
