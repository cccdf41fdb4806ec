/*
 * Builds two SQLite tables for the application data store and removes them again. Up_57 creates
 * KaleidoscopeTemplates and then Node, one CREATE TABLE each, and Down_57 drops them in the same
 * order. No foreign keys are declared, so neither table references the other, and swapping the
 * order of creation or of dropping would not break a constraint. Both methods are private members
 * of the partial DropAppDataSchema migration, so they act only when called from inside that class.
 * Each one queues its operations on the MigrationBuilder it receives, and those operations are
 * later turned into SQL.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_57(MigrationBuilder migrationBuilder)
        {
            // Creates KaleidoscopeTemplates with its columns in the order listed. Each column's
            // type argument goes straight into the SQLite DDL, so the Guid becomes TEXT, byte[]
            // becomes BLOB, and both int and long become INTEGER. SQLite does not enforce the
            // maxLength values, such as 16777216 for TaskResult and ServiceID or 262144 for the
            // two user message columns, and accepts longer TEXT or BLOB values. Any size limit
            // therefore has to be applied before a row is written. Every int and long column
            // except X2 and TS is NOT NULL with no default, so each insert must supply a value for
            // it.
            migrationBuilder.CreateTable(
                name: "KaleidoscopeTemplates",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    RID = table.Column<long>(type: "INTEGER", nullable: false),
                    LHID = table.Column<int>(type: "INTEGER", nullable: false),
                    AA = table.Column<int>(type: "INTEGER", nullable: false),
                    LM = table.Column<int>(type: "INTEGER", nullable: false),
                    LDT = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedON = table.Column<long>(type: "INTEGER", nullable: false),
                    Status = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    TaskResult = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ConfigurationVersion = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceID = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ServiceMetaInfo_Source = table.Column<long>(type: "INTEGER", nullable: false),
                    UserTag = table.Column<int>(type: "INTEGER", nullable: false),
                    Action = table.Column<int>(type: "INTEGER", nullable: false),
                    IsActive = table.Column<int>(type: "INTEGER", nullable: false),
                    Progress = table.Column<int>(type: "INTEGER", nullable: false),
                    ParentTask = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    TimesExecuted = table.Column<int>(type: "INTEGER", nullable: false),
                    UserProgressMessage = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    UserPromptNoResponseMessage = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    UserAccessKeyGrantedFullAccess = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    UserAccessKeyGrantedReadOnlyAccess = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    UserAccessKeySecretAccess = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    UserAccessKey = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    X1 = table.Column<long>(type: "INTEGER", nullable: false),
                    X2 = table.Column<long>(type: "INTEGER", nullable: true),
                    X3 = table.Column<long>(type: "INTEGER", nullable: false),
                    X4 = table.Column<long>(type: "INTEGER", nullable: false),
                    X5 = table.Column<long>(type: "INTEGER", nullable: false),
                    TS = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // Id is the only key column, so every row needs its own Guid, and inserting a
                    // second row with the same Id fails on PK_KaleidoscopeTemplates. The Guid is
                    // stored as TEXT, so SQLite compares keys as strings. The same Guid written
                    // once in upper case and once in lower case would therefore count as two
                    // different keys.
                    table.PrimaryKey("PK_KaleidoscopeTemplates", x => x.Id);
                });

            // Creates Node, one row per InstanceId, whose host metric columns mostly come in pre
            // and post pairs, such as ng_Host_agMetrics_pre_cpuLoad_1 and
            // ng_Host_agMetrics_post_cpuLoad_1. Every ng_Host_* and Mgn* column is nullable, as
            // are HostAddress, GlowInstanceID, RAISHash, SSLAssignedCertificate,
            // MaximumConnections and PriorityBoost, so a row can exist before any metrics are
            // filled in. Required columns are ManagementPort, Location, the Identifier and
            // AffinityKey columns, Enlisted, all Timestamp* columns, StatePoll, CountPoll and
            // Generation. Columns given no type, such as CountPoll or HostIDHash, get the
            // provider's default store type: INTEGER for long, TEXT for string.
            migrationBuilder.CreateTable(
                name: "Node",
                columns: table => new
                {
                    InstanceId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ManagementPort = table.Column<int>(type: "INTEGER", nullable: false),
                    ng_Host_agMetrics_post_cpuLoad_1 = table.Column<double>(type: "REAL", nullable: true),
                    ng_Host_agMetrics_post_cpuLoad_2 = table.Column<double>(type: "REAL", nullable: true),
                    ng_Host_agMetrics_post_cpuLoad_3 = table.Column<double>(type: "REAL", nullable: true),
                    ng_Host_agMetrics_post_fileHandles = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_freeMemory = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_swapFree = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_cpuLoad_1 = table.Column<double>(type: "REAL", nullable: true),
                    ng_Host_agMetrics_pre_cpuLoad_2 = table.Column<double>(type: "REAL", nullable: true),
                    ng_Host_agMetrics_pre_cpuLoad_3 = table.Column<double>(type: "REAL", nullable: true),
                    ng_Host_agMetrics_pre_fileHandles = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_freeMemory = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_swapFree = table.Column<int>(type: "INTEGER", nullable: true),
                    SSLAssignedCertificate = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    ng_Host_agMetrics_post_cpuCount = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_memorySize = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_swapSize = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_cpuCount = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_memorySize = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_swapSize = table.Column<int>(type: "INTEGER", nullable: true),
                    MaximumConnections = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_meta_arch = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_numProcesses = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_uptime = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_numProcesses = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_uptime = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_meta_os = table.Column<int>(type: "INTEGER", nullable: true),
                    PriorityBoost = table.Column<double>(type: "REAL", nullable: true),
                    ng_Host_meta_OSFamily = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_meta_OSVersion = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_meta_HostHash = table.Column<byte[]>(type: "BLOB", nullable: true),
                    ng_Host_meta_HostIDTag = table.Column<byte[]>(type: "BLOB", nullable: true),
                    ng_Host_meta_HostIDTagIndex = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_totalConnections = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_loggedInUsers = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_loggedInUsers = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_diskReadKB = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_diskTransferPerSec = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_diskWriteKB = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_diskReadKB = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_diskTransferPerSec = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_diskWriteKB = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_cpuBitMask = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_cpuDirectory = table.Column<int>(type: "INTEGER", nullable: true),
                    HostAddress = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    GlowInstanceID = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    RAISHash = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    MgnTotalSpace = table.Column<long>(type: "INTEGER", nullable: true),
                    MgnFreeDiskSpace = table.Column<long>(type: "INTEGER", nullable: true),
                    MgnUsedSpace = table.Column<long>(type: "INTEGER", nullable: true),
                    MgnAvailableFreeSpace = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agentProfile_cpu = table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
                    ng_Host_agentProfile_memory = table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
                    ng_Host_agMetrics_post_dataTypeSize = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_dataTypeSize = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_meta_data_flags = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_meta_data_version = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_meta_data_services = table.Column<byte[]>(type: "BLOB", nullable: true),
                    ng_Host_agMetrics_post_MemoryPage = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_MemoryPage = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_kv_pass_OpInit = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_kv_pass_OpResult = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_kv_pass_OpInit = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_kv_pass_OpResult = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_MemoryPageFreq = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_MemoryPageFreq = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_bootTime = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_cpuIdle = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_kv_pass_DT = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_kv_pass_ET = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_kv_pass_DT = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_kv_pass_ET = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_kv_pass_DS = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_post_kv_pass_ES = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_kv_pass_DS = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_pre_kv_pass_ES = table.Column<long>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_entropy = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_R1 = table.Column<int>(type: "INTEGER", nullable: true),
                    ng_Host_agMetrics_R2 = table.Column<int>(type: "INTEGER", nullable: true),
                    Location = table.Column<long>(type: "INTEGER", nullable: false),
                    Identifier = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    IdentifierString = table.Column<string>(type: "TEXT", nullable: false),
                    AffinityKeyString = table.Column<string>(type: "TEXT", nullable: false),
                    AffinityKey = table.Column<long>(unicode: false, maxLength: 256, nullable: false),
                    Enlisted = table.Column<int>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    TimestampRegistered = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    TimestampLastRegistered = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    TimestampRetried = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    TimestampLastRetried = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    TimestampEnlisted = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    TimestampLastEnlisted = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    TimestampMaintenance = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    TimestampLastMaintenance = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    TimestampMonitored = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    TimestampLastMonitored = table.Column<long>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    StatePoll = table.Column<int>(type: "INTEGER", unicode: false, maxLength: 256, nullable: false),
                    CountPoll = table.Column<long>(unicode: false, maxLength: 256, nullable: false),
                    Generation = table.Column<long>(unicode: false, maxLength: 256, nullable: false),
                    HostID = table.Column<byte[]>(type: "BLOB", nullable: true),
                    HostIDHash = table.Column<string>(nullable: true),
                    Timestamp = table.Column<long>(unicode: false, maxLength: 256, nullable: false)
                },
                constraints: table =>
                {
                    // PK_Node consists of InstanceId alone, so writing a second row for an
                    // InstanceId that is already present fails with a uniqueness error, and
                    // existing rows have to be updated in place instead. Because the key is not an
                    // INTEGER column, SQLite backs it with its own automatic unique index. That is
                    // the only index this migration creates on Node, so queries that filter on
                    // Identifier, AffinityKey or HostAddress get no index from here.
                    table.PrimaryKey("PK_Node", x => x.InstanceId);
                });
        }

        /// <inheritdoc />
        private void Down_57(MigrationBuilder migrationBuilder)
        {
            // Reverses Up_57 by dropping KaleidoscopeTemplates first. DROP TABLE discards every
            // row, so rolling back past this migration loses all stored templates, including the
            // TaskResult and ServiceID blobs and the access key columns. The generated statement
            // has no existence check, so if the table is already gone the rollback fails at this
            // step, before Node is reached.
            migrationBuilder.DropTable(
                name: "KaleidoscopeTemplates");

            // Drops Node second, which removes all stored node metrics, timestamps, poll counts
            // and generations. Running Up_57 again afterwards recreates an empty table with the
            // same columns but none of the old rows. Since no foreign keys tie Node to
            // KaleidoscopeTemplates, this drop does not depend on the one above having succeeded
            // first.
            migrationBuilder.DropTable(
                name: "Node");
        }
    }
}
