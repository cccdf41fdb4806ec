/*
 * Builds the SQLite schema for metrics storage as one EF Core migration. Up creates nine entry
 * tables and the MetricMetadata table, then their indexes, and Down drops all ten tables. Five
 * entry tables share one wide column set, and four share a narrower set that adds
 * MetadataGroupId_Q. Every entry table is keyed by Timestamp plus MetadataId and gets a secondary
 * index on MetadataId with the newest Timestamp first. No foreign keys are declared, so the
 * database never checks that entry rows match MetricMetadata rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.Sqlite
{
    public partial class InitialMetricsSchema : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Entries_E uses the wide column set: the two key columns, single counters, and groups
            // of five columns suffixed _P0, _P50, _P75, _P95 and _P100 for CPU_Usage, Disk_Free,
            // Disk_Usage, Health, Memory_Usage, Memory_Used_MB, DBQueryDuration and
            // RequestDuration. Entries_Q, Entries_QE, Entries_QES and Entries_QS repeat this exact
            // list, so a change meant for all five must be made in each CreateTable. Every column
            // is NOT NULL with no default, so any insert that leaves out a column fails.
            migrationBuilder.CreateTable(
                name: "Entries_E",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<long>(type: "INTEGER", nullable: false),
                    BlockedRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    CPU_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    ConnectedClients = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ConnectedPushHubClients = table.Column<ulong>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Disk_Free_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Flags = table.Column<byte>(type: "INTEGER", nullable: false),
                    Health_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P95 = table.Column<float>(type: "REAL", nullable: false),
                    IncomingRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    Memory_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Used_MB_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    NetworkRx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    NetworkTx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_000 = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_2xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_4xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_5xx = table.Column<ulong>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows one row per Timestamp and MetadataId pair. For
                    // example, rows (1000, 7) and (1000, 8) can coexist, but a second insert of
                    // (1000, 7) fails with a constraint error instead of replacing the first row.
                    // Timestamp leads the key, so the key's index suits time-range scans across
                    // all metadata ids. A two-column key is not the rowid, so SQLite keeps it as a
                    // separate index beside the hidden rowid.
                    table.PrimaryKey("PK_Entries_E", x => new { x.Timestamp, x.MetadataId });
                });

            // Entries_Q has the same columns and key as Entries_E; only the table name differs.
            // The ulong counters and uint durations are declared INTEGER, which SQLite stores as a
            // signed integer of up to eight bytes. The float columns are declared REAL, which
            // SQLite stores as an eight-byte floating-point value, so each float is widened when
            // written.
            migrationBuilder.CreateTable(
                name: "Entries_Q",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<long>(type: "INTEGER", nullable: false),
                    BlockedRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    CPU_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    ConnectedClients = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ConnectedPushHubClients = table.Column<ulong>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Disk_Free_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Flags = table.Column<byte>(type: "INTEGER", nullable: false),
                    Health_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P95 = table.Column<float>(type: "REAL", nullable: false),
                    IncomingRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    Memory_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Used_MB_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    NetworkRx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    NetworkTx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_000 = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_2xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_4xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_5xx = table.Column<ulong>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key rule matches Entries_E. A second write for the same moment and
                    // metadata id has to be an update, because an insert with that pair is
                    // rejected.
                    table.PrimaryKey("PK_Entries_Q", x => new { x.Timestamp, x.MetadataId });
                });

            // Entries_QE repeats the wide set. Flags is a C# byte in an INTEGER column, and SQLite
            // has no check here that keeps stored values within 0 to 255. That range holds only
            // because of the mapped property type, so raw SQL writes can store larger numbers.
            migrationBuilder.CreateTable(
                name: "Entries_QE",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<long>(type: "INTEGER", nullable: false),
                    BlockedRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    CPU_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    ConnectedClients = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ConnectedPushHubClients = table.Column<ulong>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Disk_Free_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Flags = table.Column<byte>(type: "INTEGER", nullable: false),
                    Health_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P95 = table.Column<float>(type: "REAL", nullable: false),
                    IncomingRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    Memory_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Used_MB_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    NetworkRx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    NetworkTx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_000 = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_2xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_4xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_5xx = table.Column<ulong>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // One row per Timestamp and MetadataId pair, enforced the same way as in the
                    // other entry tables.
                    table.PrimaryKey("PK_Entries_QE", x => new { x.Timestamp, x.MetadataId });
                });

            // Entries_QES also uses the wide set. Memory_Used_MB values are INTEGER while the
            // Memory_Usage group is REAL. The DBQueryDuration and RequestDuration groups are also
            // INTEGER, so reading them into floating-point types needs a conversion on the C#
            // side.
            migrationBuilder.CreateTable(
                name: "Entries_QES",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<long>(type: "INTEGER", nullable: false),
                    BlockedRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    CPU_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    ConnectedClients = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ConnectedPushHubClients = table.Column<ulong>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Disk_Free_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Flags = table.Column<byte>(type: "INTEGER", nullable: false),
                    Health_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P95 = table.Column<float>(type: "REAL", nullable: false),
                    IncomingRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    Memory_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Used_MB_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    NetworkRx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    NetworkTx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_000 = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_2xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_4xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_5xx = table.Column<ulong>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key on Timestamp and MetadataId rejects a duplicate pair here
                    // as well.
                    table.PrimaryKey("PK_Entries_QES", x => new { x.Timestamp, x.MetadataId });
                });

            // Entries_QESM uses the narrower column set: the key columns, the DBQueryDuration and
            // RequestDuration groups, Flags, IncomingRequestCount, RequestCount, the four
            // ResponseStatusCodes counters, and MetadataGroupId_Q. It has no CPU, disk, health,
            // memory, network, BlockedRequestCount or connected-client columns, so a query that
            // selects those columns from a wide table fails here with a missing-column error.
            // Entries_QESMEp, Entries_QSM and Entries_QSMEp have this same list.
            migrationBuilder.CreateTable(
                name: "Entries_QESM",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<long>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Flags = table.Column<byte>(type: "INTEGER", nullable: false),
                    IncomingRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    MetadataGroupId_Q = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_000 = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_2xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_4xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_5xx = table.Column<ulong>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // MetadataGroupId_Q sits outside the key. Many rows with the same Timestamp
                    // can share one MetadataGroupId_Q value, provided their MetadataId values
                    // differ.
                    table.PrimaryKey("PK_Entries_QESM", x => new { x.Timestamp, x.MetadataId });
                });

            // Entries_QESMEp has the same narrow column list as Entries_QESM. MetadataGroupId_Q is
            // a plain NOT NULL long with no foreign key, so the database accepts any value in it.
            migrationBuilder.CreateTable(
                name: "Entries_QESMEp",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<long>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Flags = table.Column<byte>(type: "INTEGER", nullable: false),
                    IncomingRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    MetadataGroupId_Q = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_000 = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_2xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_4xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_5xx = table.Column<ulong>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Here too the key is Timestamp plus MetadataId, so a group value alone never
                    // makes a row unique.
                    table.PrimaryKey("PK_Entries_QESMEp", x => new { x.Timestamp, x.MetadataId });
                });

            // Entries_QS is the fifth table with the wide column set. Its shape, key and index
            // match Entries_E, Entries_Q, Entries_QE and Entries_QES.
            migrationBuilder.CreateTable(
                name: "Entries_QS",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<long>(type: "INTEGER", nullable: false),
                    BlockedRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    CPU_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    CPU_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    ConnectedClients = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ConnectedPushHubClients = table.Column<ulong>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Disk_Free_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Free_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Disk_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Flags = table.Column<byte>(type: "INTEGER", nullable: false),
                    Health_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Health_P95 = table.Column<float>(type: "REAL", nullable: false),
                    IncomingRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    Memory_Usage_P0 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P100 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P50 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P75 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Usage_P95 = table.Column<float>(type: "REAL", nullable: false),
                    Memory_Used_MB_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Memory_Used_MB_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    NetworkRx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    NetworkTx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_000 = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_2xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_4xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_5xx = table.Column<ulong>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // A duplicate Timestamp and MetadataId pair fails here as it does in the other
                    // entry tables.
                    table.PrimaryKey("PK_Entries_QS", x => new { x.Timestamp, x.MetadataId });
                });

            // Entries_QSM uses the narrow column list. Each of its rows carries both a MetadataId
            // and a MetadataGroupId_Q.
            migrationBuilder.CreateTable(
                name: "Entries_QSM",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<long>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Flags = table.Column<byte>(type: "INTEGER", nullable: false),
                    IncomingRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    MetadataGroupId_Q = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_000 = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_2xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_4xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_5xx = table.Column<ulong>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key here matches every other entry table, so code that builds
                    // key lookups generically works unchanged on it.
                    table.PrimaryKey("PK_Entries_QSM", x => new { x.Timestamp, x.MetadataId });
                });

            // Entries_QSMEp is the last narrow table and has the same column list as Entries_QESM,
            // Entries_QESMEp and Entries_QSM.
            migrationBuilder.CreateTable(
                name: "Entries_QSMEp",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<long>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    DBQueryDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    Flags = table.Column<byte>(type: "INTEGER", nullable: false),
                    IncomingRequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    MetadataGroupId_Q = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCount = table.Column<ulong>(type: "INTEGER", nullable: false),
                    RequestDuration_P0 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P100 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P50 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P75 = table.Column<uint>(type: "INTEGER", nullable: false),
                    RequestDuration_P95 = table.Column<uint>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_000 = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_2xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_4xx = table.Column<ulong>(type: "INTEGER", nullable: false),
                    ResponseStatusCodes_5xx = table.Column<ulong>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // This key completes the set. All nine entry tables share the same two-column
                    // key in the same column order.
                    table.PrimaryKey("PK_Entries_QSMEp", x => new { x.Timestamp, x.MetadataId });
                });

            // MetricMetadata holds descriptive text and a QuantumSpaceId for each Id. Entry tables
            // carry a long MetadataId of the same type, but nothing here links them, so an
            // unmatched MetadataId is accepted and deleting a metadata row leaves its entries in
            // place. Every descriptive column is nullable. The maxLength values leave the column
            // type as plain TEXT, so SQLite itself does not reject longer strings.
            migrationBuilder.CreateTable(
                name: "MetricMetadata",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EndpointName = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    EntityId = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    ModuleName = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    QuantumSpaceId = table.Column<long>(type: "INTEGER", nullable: true),
                    ServiceName = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                },
                constraints: table =>
                {
                    // As the single INTEGER primary key, Id becomes the table's rowid. With the
                    // Autoincrement annotation, SQLite hands out a value larger than any it has
                    // used before. For example, if ids 1 to 5 exist and row 5 is deleted, the next
                    // insert gets 6, not 5.
                    table.PrimaryKey("PK_MetricMetadata", x => x.Id);
                });

            // MetadataId ascending with Timestamp descending puts each metadata id's rows
            // together, newest first. A query for the latest rows of one id, such as MetadataId 7
            // ordered by Timestamp descending with a limit, can then read index entries in order
            // without a sort. In the key index, which leads with Timestamp, that id's rows are
            // spread across the whole range.
            migrationBuilder.CreateIndex(
                name: "IX_Entries_E_MetadataId_Timestamp",
                table: "Entries_E",
                columns: new[] { "MetadataId", "Timestamp" },
                descending: new[] { false, true });

            // This is the same per-id, newest-first index for Entries_Q. Each insert now updates
            // the table, the key index and this index.
            migrationBuilder.CreateIndex(
                name: "IX_Entries_Q_MetadataId_Timestamp",
                table: "Entries_Q",
                columns: new[] { "MetadataId", "Timestamp" },
                descending: new[] { false, true });

            // The per-id index for Entries_QE is not declared unique. The Timestamp and MetadataId
            // pair is still unique because of the key.
            migrationBuilder.CreateIndex(
                name: "IX_Entries_QE_MetadataId_Timestamp",
                table: "Entries_QE",
                columns: new[] { "MetadataId", "Timestamp" },
                descending: new[] { false, true });

            // The Entries_QES index has the same shape. SQLite uses the descending flag when it
            // builds the index, so a newest-first scan per id needs no extra ordering step.
            migrationBuilder.CreateIndex(
                name: "IX_Entries_QES_MetadataId_Timestamp",
                table: "Entries_QES",
                columns: new[] { "MetadataId", "Timestamp" },
                descending: new[] { false, true });

            // The per-id index for Entries_QESM, a narrow table, is built exactly like the ones on
            // the wide tables.
            migrationBuilder.CreateIndex(
                name: "IX_Entries_QESM_MetadataId_Timestamp",
                table: "Entries_QESM",
                columns: new[] { "MetadataId", "Timestamp" },
                descending: new[] { false, true });

            // This second index on Entries_QESMEp orders by MetadataGroupId_Q and then newest
            // Timestamp first. Reading the latest rows for one group id works the same way the
            // MetadataId index works for one metadata id. It is the only index on
            // MetadataGroupId_Q that Up creates.
            migrationBuilder.CreateIndex(
                name: "IX_Entries_QESMEp_MetadataGroupId_Q_Timestamp",
                table: "Entries_QESMEp",
                columns: new[] { "MetadataGroupId_Q", "Timestamp" },
                descending: new[] { false, true });

            // Entries_QESMEp also gets the usual per-id index. The two indexes on this table are
            // independent, so their creation order has no effect.
            migrationBuilder.CreateIndex(
                name: "IX_Entries_QESMEp_MetadataId_Timestamp",
                table: "Entries_QESMEp",
                columns: new[] { "MetadataId", "Timestamp" },
                descending: new[] { false, true });

            // The per-id, newest-first index for Entries_QS completes the indexes on the wide
            // tables.
            migrationBuilder.CreateIndex(
                name: "IX_Entries_QS_MetadataId_Timestamp",
                table: "Entries_QS",
                columns: new[] { "MetadataId", "Timestamp" },
                descending: new[] { false, true });

            // The per-id index for Entries_QSM lets reads by MetadataId avoid scanning the whole
            // table.
            migrationBuilder.CreateIndex(
                name: "IX_Entries_QSM_MetadataId_Timestamp",
                table: "Entries_QSM",
                columns: new[] { "MetadataId", "Timestamp" },
                descending: new[] { false, true });

            // The per-id index for Entries_QSMEp is the last entry-table index. After this step,
            // every entry table has its MetadataId and Timestamp index.
            migrationBuilder.CreateIndex(
                name: "IX_Entries_QSMEp_MetadataId_Timestamp",
                table: "Entries_QSMEp",
                columns: new[] { "MetadataId", "Timestamp" },
                descending: new[] { false, true });

            // This index serves lookups by EntityId alone. EntityId is nullable, so rows without
            // it are indexed too, but an equality test against NULL matches none of them. Finding
            // those rows takes IS NULL.
            migrationBuilder.CreateIndex(
                name: "IX_MetricMetadata_EntityId",
                table: "MetricMetadata",
                column: "EntityId");

            // This index serves lookups by QuantumSpaceId alone. Rows whose QuantumSpaceId is NULL
            // sort together and are reached only through IS NULL.
            migrationBuilder.CreateIndex(
                name: "IX_MetricMetadata_QuantumSpaceId",
                table: "MetricMetadata",
                column: "QuantumSpaceId");

            // This index serves lookups that match both QuantumSpaceId and EntityId. Through the
            // leftmost-prefix rule it can also serve a match on QuantumSpaceId alone, but not on
            // EntityId alone.
            migrationBuilder.CreateIndex(
                name: "IX_MetricMetadata_QuantumSpaceId_EntityId",
                table: "MetricMetadata",
                columns: new[] { "QuantumSpaceId", "EntityId" });

            // This index covers all five descriptive columns in that order, so a lookup on the
            // full description resolves in one index search. It is not unique, so two rows with
            // identical values in all five columns both insert successfully. The database does
            // nothing to stop duplicate metadata.
            migrationBuilder.CreateIndex(
                name: "IX_MetricMetadata_QuantumSpaceId_EntityId_ServiceName_ModuleName_EndpointName",
                table: "MetricMetadata",
                columns: new[] { "QuantumSpaceId", "EntityId", "ServiceName", "ModuleName", "EndpointName" });

            // This index serves lookups that match QuantumSpaceId and ServiceName together. The
            // five-column index has EntityId second, so without it such a query could use only the
            // QuantumSpaceId prefix.
            migrationBuilder.CreateIndex(
                name: "IX_MetricMetadata_QuantumSpaceId_ServiceName",
                table: "MetricMetadata",
                columns: new[] { "QuantumSpaceId", "ServiceName" });

            // This index serves lookups on QuantumSpaceId, ServiceName, ModuleName and
            // EndpointName with no EntityId condition. The five-column index places EntityId
            // second, so it cannot narrow past QuantumSpaceId for this pattern.
            migrationBuilder.CreateIndex(
                name: "IX_MetricMetadata_QuantumSpaceId_ServiceName_ModuleName_EndpointName",
                table: "MetricMetadata",
                columns: new[] { "QuantumSpaceId", "ServiceName", "ModuleName", "EndpointName" });

            // The other indexes that contain ServiceName all start with QuantumSpaceId or
            // EntityId. A lookup on ServiceName alone can be answered by an index only through
            // this one.
            migrationBuilder.CreateIndex(
                name: "IX_MetricMetadata_ServiceName",
                table: "MetricMetadata",
                column: "ServiceName");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down removes every table Up created, along with all stored metrics and metadata.
            // SQLite drops a table's indexes with it, so no DropIndex calls are needed. Rolling
            // back past this migration leaves no data to restore.
            migrationBuilder.DropTable(
                name: "Entries_E");

            // No foreign keys exist among these tables, so the drop order places no constraint and
            // any table can go first.
            migrationBuilder.DropTable(
                name: "Entries_Q");

            // Dropping Entries_QE removes its key index and its MetadataId index together with the
            // rows.
            migrationBuilder.DropTable(
                name: "Entries_QE");

            // Entries_QES goes next. It has no dependents, so this step never fails because of
            // another table.
            migrationBuilder.DropTable(
                name: "Entries_QES");

            // Entries_QESM is the first of the narrow tables dropped here.
            migrationBuilder.DropTable(
                name: "Entries_QESM");

            // Dropping Entries_QESMEp also removes both of its secondary indexes, including the
            // one on MetadataGroupId_Q.
            migrationBuilder.DropTable(
                name: "Entries_QESMEp");

            // Entries_QS is the last wide table dropped.
            migrationBuilder.DropTable(
                name: "Entries_QS");

            // Entries_QSM goes next. Like the other narrow tables, it has no links to the metadata
            // table.
            migrationBuilder.DropTable(
                name: "Entries_QSM");

            // Entries_QSMEp goes next. With it, all nine entry tables are gone.
            migrationBuilder.DropTable(
                name: "Entries_QSMEp");

            // MetricMetadata is dropped last, though no reference requires that. Running Up again
            // afterwards recreates it empty, and all seven of its indexes are rebuilt.
            migrationBuilder.DropTable(
                name: "MetricMetadata");
        }
    }
}
