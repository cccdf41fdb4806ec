/*
 * Builds the first schema migration for the MySQL metrics database. Applying it creates one wide
 * table, Entries_QESM, that holds one row per metrics sample. Reverting it drops that table again.
 * A third method describes the entity model as it stands once the migration is applied. Up and
 * BuildTargetModel describe the same columns with the same store types and the same nullability.
 * The only difference is order: Up lists columns in table order, and the model lists properties in
 * a different order.
 */
#nullable disable
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#pragma warning disable CA2248 // Provide correct 'enum' argument to 'Enum.HasFlag'

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql;
#pragma warning disable CS1591
#pragma warning disable CA1861

/// <summary>
/// The DbContext attribute ties this migration to the MySQL metrics context, so migrations run for
/// any other context skip it. EF Core stores the Migration attribute's ID in its history table and
/// sorts on it to decide what to apply. If that ID changes, a database that already ran this
/// migration will treat it as pending.
/// </summary>
[DbContext(typeof(dbMetricsSchemaContext_MySql))]
[Migration("20250105231355_v0")]
public class v0 : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Every column is NOT NULL except six strings: the four data/log file path and location
        // columns, eFGId and NormalizedUsername. An insert must therefore supply every numeric,
        // time and remaining string value. The position of each column in this list sets its
        // physical order in the MySQL table. datetime(6) and time(6) keep microsecond precision,
        // so sub-second parts of a timestamp are not truncated.
        migrationBuilder.CreateTable(
            name: "Entries_QESM",
            columns: table => new
            {
                Timestamp = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                MetadataId = table.Column<int>(type: "int", nullable: false),
                ReservedTime = table.Column<long>(type: "bigint", nullable: false),
                LeaseTime = table.Column<long>(type: "bigint", nullable: false),
                MaxPendingRequests = table.Column<byte>(type: "tinyint unsigned", nullable: false),
                HighestPendingRequests = table.Column<byte>(type: "tinyint unsigned", nullable: false),
                MaxWaitTime = table.Column<long>(type: "bigint", nullable: false),
                HighestWaitTime = table.Column<long>(type: "bigint", nullable: false),
                Priority = table.Column<int>(type: "int", nullable: false),
                Capacity = table.Column<int>(type: "int", nullable: false),
                GuaranteedCapacity = table.Column<int>(type: "int", nullable: false),
                MaximumCapacity = table.Column<int>(type: "int", nullable: false),
                StreamRateCapacity = table.Column<double>(type: "double", nullable: false),
                Processes = table.Column<int>(type: "int", nullable: false),
                Utilization = table.Column<double>(type: "double", nullable: false),
                Time = table.Column<TimeSpan>(type: "time(6)", nullable: false),
                MaxLeaseCount = table.Column<int>(type: "int", nullable: false),
                MaxConcurrentSchedules = table.Column<int>(type: "int", nullable: false),
                MaxSchedulesWaitTime = table.Column<long>(type: "bigint", nullable: false),
                FreeMemoryPages = table.Column<int>(type: "int", nullable: false),
                CachePages = table.Column<int>(type: "int", nullable: false),
                CompilePages = table.Column<int>(type: "int", nullable: false),
                PoolExternalActiveCount = table.Column<int>(type: "int", nullable: false),
                PoolExternalActiveHighWatermark = table.Column<int>(type: "int", nullable: false),
                PoolIntervalActiveCount = table.Column<int>(type: "int", nullable: false),
                PoolIntervalActiveHighWatermark = table.Column<int>(type: "int", nullable: false),
                PoolSchedulingActiveCount = table.Column<int>(type: "int", nullable: false),
                PoolSchedulingActiveHighWatermark = table.Column<int>(type: "int", nullable: false),
                PoolMaintenanceActiveCount = table.Column<int>(type: "int", nullable: false),
                PoolMaintenanceActiveHighWatermark = table.Column<int>(type: "int", nullable: false),
                PoolKeyValueActiveCount = table.Column<int>(type: "int", nullable: false),
                PoolKeyValueActiveHighWatermark = table.Column<int>(type: "int", nullable: false),
                PoolWarmupGoalActiveCount = table.Column<int>(type: "int", nullable: false),
                PoolWarmupGoalActiveHighWatermark = table.Column<int>(type: "int", nullable: false),
                PoolApplicationActiveCount = table.Column<int>(type: "int", nullable: false),
                PoolApplicationActiveHighWatermark = table.Column<int>(type: "int", nullable: false),
                PoolExternalLimit = table.Column<int>(type: "int", nullable: false),
                PoolIntervalLimit = table.Column<int>(type: "int", nullable: false),
                PoolSchedulingLimit = table.Column<int>(type: "int", nullable: false),
                PoolMaintenanceLimit = table.Column<int>(type: "int", nullable: false),
                PoolKeyValueLimit = table.Column<int>(type: "int", nullable: false),
                PoolWarmupGoalLimit = table.Column<int>(type: "int", nullable: false),
                PoolApplicationLimit = table.Column<int>(type: "int", nullable: false),
                TotalDiskLatencyMs = table.Column<double>(type: "double", nullable: false),
                TotalDiskIOPS = table.Column<double>(type: "double", nullable: false),
                TotalDiskThroughput = table.Column<double>(type: "double", nullable: false),
                TotalDiskQueue = table.Column<double>(type: "double", nullable: false),
                DataDiskLatencyMs = table.Column<double>(type: "double", nullable: false),
                DataDiskIOPS = table.Column<double>(type: "double", nullable: false),
                DataDiskThroughput = table.Column<double>(type: "double", nullable: false),
                DataFilePaths = table.Column<string>(type: "text", nullable: true),
                DataFileLocations = table.Column<string>(type: "text", nullable: true),
                LogDiskLatencyMs = table.Column<double>(type: "double", nullable: false),
                LogDiskIOPS = table.Column<double>(type: "double", nullable: false),
                LogDiskThroughput = table.Column<double>(type: "double", nullable: false),
                LogFilePaths = table.Column<string>(type: "text", nullable: true),
                LogFileLocations = table.Column<string>(type: "text", nullable: true),
                eFGId = table.Column<string>(type: "varchar(255)", nullable: true),
                Username = table.Column<string>(type: "longtext", nullable: false)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                NormalizedUsername = table.Column<string>(type: "varchar(255)", nullable: true),
                ApplicationName = table.Column<string>(type: "longtext", nullable: false)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                ApplicationSHA = table.Column<string>(type: "longtext", nullable: false)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                StartTime = table.Column<long>(type: "bigint", nullable: false),
                Concurrency = table.Column<int>(type: "int", nullable: false),
                Requests = table.Column<int>(type: "int", nullable: false),
                Threads = table.Column<int>(type: "int", nullable: false),
                CpuTime = table.Column<double>(type: "double", nullable: false),
                PageHits = table.Column<int>(type: "int", nullable: false),
                ContextSwitches = table.Column<int>(type: "int", nullable: false),
                PageFaults = table.Column<int>(type: "int", nullable: false),
                Idle = table.Column<double>(type: "double", nullable: false),
                MemoryCurrentlyInUse = table.Column<double>(type: "double", nullable: false),
                MemoryMaxUsage = table.Column<double>(type: "double", nullable: false),
                Elapsed = table.Column<double>(type: "double", nullable: false),
                Completed = table.Column<int>(type: "int", nullable: false),
                Failed = table.Column<int>(type: "int", nullable: false),
                Rating = table.Column<double>(type: "double", nullable: false),
                AverageCPU = table.Column<double>(type: "double", nullable: false),
                AverageResponseTime = table.Column<double>(type: "double", nullable: false),
                Idleness = table.Column<double>(type: "double", nullable: false),
                AverageMemoryUse = table.Column<double>(type: "double", nullable: false),
                AverageContextSwitches = table.Column<double>(type: "double", nullable: false),
                AveragePageHits = table.Column<double>(type: "double", nullable: false),
                AverageDiskThroughput = table.Column<double>(type: "double", nullable: false),
                AverageRequests = table.Column<double>(type: "double", nullable: false)
            },
            constraints: table =>
            {
                // A row is identified by the pair of Timestamp and MetadataId, not by either one
                // alone. Two samples stamped at the same microsecond with the same MetadataId
                // therefore collide, and the second insert fails with a duplicate-key error. The
                // same timestamp under MetadataId 1 and MetadataId 2 gives two distinct rows.
                table.PrimaryKey("PK_Entries_QESM", x => new { x.Timestamp, x.MetadataId });
            });
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Up creates only this one table, so dropping it fully reverses Up. Every stored metrics
        // row is lost with it, and nothing else needs undoing.
        migrationBuilder.DropTable(
            name: "Entries_QESM");
    }

    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
#pragma warning disable 612, 618
        MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);

        // The entity type is named by its full string name rather than a typeof reference, so this
        // description of the model does not depend on the class's current shape. Every property
        // declared inside is mapped to Entries_QESM by the ToTable call at the end.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.QueryExecutionStatisticsEntry", b =>
        {
            // Together with MetadataId this forms the key. Both are marked as generated on add in
            // the model. Up, however, gives neither column a default or auto-increment clause, so
            // the table itself only receives whatever value the insert carries.
            b.Property<DateTime>("Timestamp")
                .ValueGeneratedOnAdd()
                .HasColumnType("datetime(6)");

            b.Property<int>("MetadataId")
                .ValueGeneratedOnAdd()
                .HasColumnType("int");

            // Properties here follow a different order from the columns in Up. EF Core matches a
            // property to a column by name, not by position, so this order has no effect on the
            // table layout.
            b.Property<double>("AverageContextSwitches")
                .HasColumnType("double");

            b.Property<double>("AverageCPU")
                .HasColumnType("double");

            b.Property<double>("AverageDiskThroughput")
                .HasColumnType("double");

            b.Property<double>("AveragePageHits")
                .HasColumnType("double");

            b.Property<double>("AverageMemoryUse")
                .HasColumnType("double");

            b.Property<double>("AverageRequests")
                .HasColumnType("double");

            b.Property<double>("AverageResponseTime")
                .HasColumnType("double");

            // IsRequired mirrors nullable: false in Up for this column, for ApplicationSHA and for
            // Username. String properties declared without it are the nullable ones. With nullable
            // reference types disabled, this call is the only thing marking them required.
            b.Property<string>("ApplicationName")
                .IsRequired()
                .HasColumnType("longtext");

            b.Property<string>("ApplicationSHA")
                .IsRequired()
                .HasColumnType("longtext");

            b.Property<int>("Capacity")
                .HasColumnType("int");

            b.Property<int>("CachePages")
                .HasColumnType("int");

            b.Property<int>("CompilePages")
                .HasColumnType("int");

            b.Property<int>("Completed")
                .HasColumnType("int");

            b.Property<int>("Concurrency")
                .HasColumnType("int");

            b.Property<int>("ContextSwitches")
                .HasColumnType("int");

            b.Property<double>("CpuTime")
                .HasColumnType("double");

            b.Property<double>("Elapsed")
                .HasColumnType("double");

            b.Property<int>("Failed")
                .HasColumnType("int");

            b.Property<int>("GuaranteedCapacity")
                .HasColumnType("int");

            b.Property<double>("Idle")
                .HasColumnType("double");

            b.Property<double>("Idleness")
                .HasColumnType("double");

            b.Property<int>("FreeMemoryPages")
                .HasColumnType("int");

            // tinyint unsigned stores whole numbers from 0 to 255 only. A value of 256 or a
            // negative count cannot be stored in this column or in MaxPendingRequests.
            b.Property<int>("HighestPendingRequests")
                .HasColumnType("tinyint unsigned");

            b.Property<long>("HighestWaitTime")
                .HasColumnType("bigint");

            // The Total disk group has four doubles: latency, IOPS, throughput and queue. The Data
            // and Log groups have latency, IOPS and throughput but no queue column. Instead they
            // have two text columns for file paths and locations.
            b.Property<double>("TotalDiskIOPS")
                .HasColumnType("double");

            b.Property<double>("TotalDiskLatencyMs")
                .HasColumnType("double");

            b.Property<double>("TotalDiskQueue")
                .HasColumnType("double");

            b.Property<double>("TotalDiskThroughput")
                .HasColumnType("double");

            b.Property<double>("LogDiskIOPS")
                .HasColumnType("double");

            b.Property<double>("LogDiskLatencyMs")
                .HasColumnType("double");

            // These text columns are nullable and have no charset annotation in Up. They therefore
            // take the table's default character set, unlike the three required longtext columns,
            // which are pinned to utf8mb4.
            b.Property<string>("LogFileLocations")
                .HasColumnType("text");

            b.Property<string>("LogFilePaths")
                .HasColumnType("text");

            b.Property<double>("LogDiskThroughput")
                .HasColumnType("double");

            b.Property<long>("LeaseTime")
                .HasColumnType("bigint");

            b.Property<int>("MaxLeaseCount")
                .HasColumnType("int");

            b.Property<int>("MaxConcurrentSchedules")
                .HasColumnType("int");

            // Stored as tinyint unsigned, the same as HighestPendingRequests, so it has the same 0
            // to 255 range.
            b.Property<int>("MaxPendingRequests")
                .HasColumnType("tinyint unsigned");

            b.Property<long>("MaxSchedulesWaitTime")
                .HasColumnType("bigint");

            b.Property<long>("MaxWaitTime")
                .HasColumnType("bigint");

            b.Property<double>("MemoryCurrentlyInUse")
                .HasColumnType("double");

            b.Property<double>("MemoryMaxUsage")
                .HasColumnType("double");

            b.Property<int>("MaximumCapacity")
                .HasColumnType("int");

            // varchar(255) limits the value to 255 characters, unlike the unbounded longtext used
            // for Username. Null is allowed because nothing marks it required.
            b.Property<string>("NormalizedUsername")
                .HasColumnType("varchar(255)");

            b.Property<int>("PageHits")
                .HasColumnType("int");

            b.Property<int>("PageFaults")
                .HasColumnType("int");

            // Seven pools (External, Maintenance, Interval, Application, KeyValue, Scheduling,
            // WarmupGoal) each get the same three int columns: an active count, an active high
            // watermark and a limit. That makes 21 columns in all. The three per pool must be
            // added or removed together to keep the pattern consistent in both methods.
            b.Property<int>("PoolExternalActiveCount")
                .HasColumnType("int");

            b.Property<int>("PoolExternalActiveHighWatermark")
                .HasColumnType("int");

            b.Property<int>("PoolExternalLimit")
                .HasColumnType("int");

            b.Property<int>("PoolMaintenanceActiveCount")
                .HasColumnType("int");

            b.Property<int>("PoolMaintenanceActiveHighWatermark")
                .HasColumnType("int");

            b.Property<int>("PoolMaintenanceLimit")
                .HasColumnType("int");

            b.Property<int>("PoolIntervalActiveCount")
                .HasColumnType("int");

            b.Property<int>("PoolIntervalActiveHighWatermark")
                .HasColumnType("int");

            b.Property<int>("PoolIntervalLimit")
                .HasColumnType("int");

            b.Property<int>("PoolApplicationActiveCount")
                .HasColumnType("int");

            b.Property<int>("PoolApplicationActiveHighWatermark")
                .HasColumnType("int");

            b.Property<int>("PoolApplicationLimit")
                .HasColumnType("int");

            b.Property<int>("PoolKeyValueActiveCount")
                .HasColumnType("int");

            b.Property<int>("PoolKeyValueActiveHighWatermark")
                .HasColumnType("int");

            b.Property<int>("PoolKeyValueLimit")
                .HasColumnType("int");

            b.Property<int>("PoolSchedulingActiveCount")
                .HasColumnType("int");

            b.Property<int>("PoolSchedulingActiveHighWatermark")
                .HasColumnType("int");

            b.Property<int>("PoolSchedulingLimit")
                .HasColumnType("int");

            b.Property<int>("PoolWarmupGoalActiveCount")
                .HasColumnType("int");

            b.Property<int>("PoolWarmupGoalActiveHighWatermark")
                .HasColumnType("int");

            b.Property<int>("PoolWarmupGoalLimit")
                .HasColumnType("int");

            // Priority, like most counters here, is a 32-bit int, so values beyond 2,147,483,647
            // cannot be stored. The time-like counts use bigint instead.
            b.Property<int>("Priority")
                .HasColumnType("int");

            b.Property<double>("Rating")
                .HasColumnType("double");

            // ReservedTime, LeaseTime, StartTime and the wait-time columns are stored as bigint.
            // They hold raw 64-bit integers with no unit conversion applied by this mapping.
            b.Property<long>("ReservedTime")
                .HasColumnType("bigint");

            b.Property<int>("Requests")
                .HasColumnType("int");

            b.Property<int>("Processes")
                .HasColumnType("int");

            b.Property<long>("StartTime")
                .HasColumnType("bigint");

            b.Property<double>("StreamRateCapacity")
                .HasColumnType("double");

            b.Property<int>("Threads")
                .HasColumnType("int");

            // MySQL's time type covers -838:59:59 to 838:59:59. A TimeSpan of 35 days is 840
            // hours, which falls outside that range and cannot be stored as is. Durations up to
            // about 34.9 days fit, with microsecond precision.
            b.Property<TimeSpan>("Time")
                .HasColumnType("time(6)");

            // Required longtext with a utf8mb4 charset in Up. An entry without a username is
            // rejected by the database, not only by EF Core.
            b.Property<string>("Username")
                .IsRequired()
                .HasColumnType("longtext");

            b.Property<double>("Utilization")
                .HasColumnType("double");

            // The Data disk file columns are nullable text, matching the Log pair above. A sample
            // with no data file information can store null here while its numeric disk figures
            // stay required.
            b.Property<string>("DataFileLocations")
                .HasColumnType("text");

            b.Property<string>("DataFilePaths")
                .HasColumnType("text");

            b.Property<double>("DataDiskIOPS")
                .HasColumnType("double");

            b.Property<double>("DataDiskLatencyMs")
                .HasColumnType("double");

            b.Property<double>("DataDiskThroughput")
                .HasColumnType("double");

            // Nullable varchar(255). Like NormalizedUsername, it is the bounded-length counterpart
            // to the longtext strings.
            b.Property<string>("eFGId")
                .HasColumnType("varchar(255)");

            // The key lists Timestamp before MetadataId, matching the PrimaryKey call in Up.
            // Column order inside a composite key decides how MySQL orders its clustered index, so
            // both places must keep the same order.
            b.HasKey("Timestamp", "MetadataId");

            // This name must match the table that CreateTable and DropTable use. Otherwise the
            // described model would point at a table this migration never creates.
            b.ToTable("Entries_QESM");
        });
#pragma warning restore 612, 618
    }
}
