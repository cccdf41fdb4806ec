/*
 * Describes to Entity Framework Core the MySQL schema that the CreateEntries migration leaves
 * behind: ten entity types, each named by a string and mapped to its own table. Nine are metric
 * tables named Entries_ plus a suffix. Each is keyed on the pair Timestamp and MetadataId and
 * carries a secondary index on MetadataId, then Timestamp descending. The tenth, MetricMetadata,
 * holds string descriptors under an auto-increment id. The calls run top to bottom against one
 * ModelBuilder. EF Core reads the finished model as the starting point when it diffs the next
 * migration, so edits here change what later migrations assume exists without touching any
 * database.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql;

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

/// <inheritdoc />
public partial class CreateEntries : Migration
{
    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
        // ProductVersion records the EF Core version that built this model. MaxIdentifierLength 64
        // matches MySQL's limit on identifier length, so names EF derives for keys and indexes are
        // shortened to at most 64 characters instead of being rejected by the server.
        modelBuilder
            .HasAnnotation("ProductVersion", "9.0.0")
            .HasAnnotation("Relational:MaxIdentifierLength", 64);

        // Sets the MySQL provider's model-wide default value generation strategy to
        // auto-increment. No key column of the nine metric tables is configured to generate
        // values, so Timestamp and MetadataId must be set before insert; the strategy takes effect
        // only where a property opts in, as MetricMetadata.Id does.
        MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);

        // Entity types are named by string rather than by CLR type, so this model keeps its shape
        // even if the classes later change. The 54 properties of this block, two key columns and
        // 52 measures, recur with the same names and types in Entries_Q, Entries_QE, Entries_QES
        // and Entries_QS.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_E", b =>
        {
            // A non-nullable long becomes a NOT NULL signed bigint, covering
            // -9,223,372,036,854,775,808 to 9,223,372,036,854,775,807. Key properties are listed
            // first, and everything after them follows ordinal string order.
            b.Property<long>("Timestamp")
                .HasColumnType("bigint");

            // Same type as MetricMetadata.Id, but no relationship is declared anywhere in this
            // model, so no foreign key constraint links them and the database accepts a MetadataId
            // with no matching metadata row.
            b.Property<long>("MetadataId")
                .HasColumnType("bigint");

            // A ulong maps to bigint unsigned, so the column keeps the full 0 to
            // 18,446,744,073,709,551,615 range of the C# type, and neither side can hold a
            // negative count.
            b.Property<ulong>("BlockedRequestCount")
                .HasColumnType("bigint unsigned");

            // Each five-column group is listed with suffixes P0, P100, P50, P75, P95 because
            // ordinal order puts "P100" before "P50" ('1' precedes '5'). For the same reason
            // CPU_Usage precedes ConnectedClients: uppercase 'P' (0x50) sorts below lowercase 'o'
            // (0x6F). MySQL float is four-byte single precision, matching C# float, with roughly
            // seven significant digits.
            b.Property<float>("CPU_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P95")
                .HasColumnType("float");

            // Non-nullable value types become NOT NULL columns, so every row carries a count. A
            // property left unset in C# is written as 0, not as a missing value.
            b.Property<ulong>("ConnectedClients")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ConnectedPushHubClients")
                .HasColumnType("bigint unsigned");

            // A uint maps to int unsigned, range 0 to 4,294,967,295. A value the column cannot
            // hold cannot exist in the C# property either, so the two sides overflow at the same
            // point.
            b.Property<uint>("DBQueryDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P95")
                .HasColumnType("int unsigned");

            // Float columns have a 24-bit significand, so not every whole number above 16,777,216
            // is exact. For example, 16,777,217 is stored as 16,777,216, and large readings lose
            // their lowest digits.
            b.Property<float>("Disk_Free_P0")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P100")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P50")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P75")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P95")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P95")
                .HasColumnType("float");

            // A byte maps to tinyint unsigned, holding 0 to 255, that is eight bits. The model
            // itself gives no meaning to individual bits.
            b.Property<byte>("Flags")
                .HasColumnType("tinyint unsigned");

            b.Property<float>("Health_P0")
                .HasColumnType("float");

            b.Property<float>("Health_P100")
                .HasColumnType("float");

            b.Property<float>("Health_P50")
                .HasColumnType("float");

            b.Property<float>("Health_P75")
                .HasColumnType("float");

            b.Property<float>("Health_P95")
                .HasColumnType("float");

            b.Property<ulong>("IncomingRequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<float>("Memory_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P95")
                .HasColumnType("float");

            // Unlike the float Memory_Usage group beside it, these five columns are unsigned
            // integers, topping out at 4,294,967,295 and dropping any fractional part before the
            // value reaches the database.
            b.Property<uint>("Memory_Used_MB_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P95")
                .HasColumnType("int unsigned");

            // NetworkRx and NetworkTx share the 64-bit unsigned range of the other counters.
            b.Property<ulong>("NetworkRx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("NetworkTx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("RequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("RequestDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P95")
                .HasColumnType("int unsigned");

            // Only four status-code counters exist per row, with suffixes 000, 2xx, 4xx and 5xx.
            // The model has no column for any other status class.
            b.Property<ulong>("ResponseStatusCodes_000")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_2xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_4xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_5xx")
                .HasColumnType("bigint unsigned");

            // The composite primary key allows each Timestamp and MetadataId pair once per table,
            // and a second insert of the same pair fails with a duplicate-key error. Under InnoDB,
            // MySQL's default engine, rows are clustered by this key, so they lie in Timestamp
            // order, with every MetadataId of one timestamp stored together.
            b.HasKey("Timestamp", "MetadataId");

            // The key cannot narrow a lookup by MetadataId alone because MetadataId is its second
            // column, and this index serves that case. IsDescending flags pair with columns by
            // position: MetadataId ascending, Timestamp descending, so one id's newest rows come
            // first. MySQL before 8.0 parses DESC but builds the index ascending.
            b.HasIndex("MetadataId", "Timestamp")
                .IsDescending(false, true);

            // The table suffix after Entries_ matches the suffix on the entity type name, here E,
            // and each metric entity gets a table of its own.
            b.ToTable("Entries_E");
        });

        // Same 54 columns, types, key and index as Entries_E. Only the entity and table names
        // differ, and rows in the two tables are independent of each other.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_Q", b =>
        {
            b.Property<long>("Timestamp")
                .HasColumnType("bigint");

            b.Property<long>("MetadataId")
                .HasColumnType("bigint");

            b.Property<ulong>("BlockedRequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<float>("CPU_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P95")
                .HasColumnType("float");

            b.Property<ulong>("ConnectedClients")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ConnectedPushHubClients")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("DBQueryDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<float>("Disk_Free_P0")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P100")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P50")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P75")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P95")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P95")
                .HasColumnType("float");

            b.Property<byte>("Flags")
                .HasColumnType("tinyint unsigned");

            b.Property<float>("Health_P0")
                .HasColumnType("float");

            b.Property<float>("Health_P100")
                .HasColumnType("float");

            b.Property<float>("Health_P50")
                .HasColumnType("float");

            b.Property<float>("Health_P75")
                .HasColumnType("float");

            b.Property<float>("Health_P95")
                .HasColumnType("float");

            b.Property<ulong>("IncomingRequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<float>("Memory_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P95")
                .HasColumnType("float");

            b.Property<uint>("Memory_Used_MB_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("NetworkRx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("NetworkTx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("RequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("RequestDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("ResponseStatusCodes_000")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_2xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_4xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_5xx")
                .HasColumnType("bigint unsigned");

            // Keys are enforced per table, so the same Timestamp and MetadataId pair may exist
            // once here and once in every other metric table.
            b.HasKey("Timestamp", "MetadataId");

            // Identical in columns and sort directions to the Entries_E index, so a query written
            // for one table uses the matching index in the other.
            b.HasIndex("MetadataId", "Timestamp")
                .IsDescending(false, true);

            // Bound to Entries_Q; the string entity name and this table name are the only things
            // separating it from the block above.
            b.ToTable("Entries_Q");
        });

        // A third copy of the 54-column layout, with the same key and the same MetadataId index.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QE", b =>
        {
            b.Property<long>("Timestamp")
                .HasColumnType("bigint");

            b.Property<long>("MetadataId")
                .HasColumnType("bigint");

            b.Property<ulong>("BlockedRequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<float>("CPU_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P95")
                .HasColumnType("float");

            b.Property<ulong>("ConnectedClients")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ConnectedPushHubClients")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("DBQueryDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<float>("Disk_Free_P0")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P100")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P50")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P75")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P95")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P95")
                .HasColumnType("float");

            b.Property<byte>("Flags")
                .HasColumnType("tinyint unsigned");

            b.Property<float>("Health_P0")
                .HasColumnType("float");

            b.Property<float>("Health_P100")
                .HasColumnType("float");

            b.Property<float>("Health_P50")
                .HasColumnType("float");

            b.Property<float>("Health_P75")
                .HasColumnType("float");

            b.Property<float>("Health_P95")
                .HasColumnType("float");

            b.Property<ulong>("IncomingRequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<float>("Memory_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P95")
                .HasColumnType("float");

            b.Property<uint>("Memory_Used_MB_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("NetworkRx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("NetworkTx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("RequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("RequestDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("ResponseStatusCodes_000")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_2xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_4xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_5xx")
                .HasColumnType("bigint unsigned");

            // One row per Timestamp and MetadataId pair within Entries_QE.
            b.HasKey("Timestamp", "MetadataId");

            // Lets reads for a single MetadataId run newest first, ascending on the id and
            // descending on Timestamp.
            b.HasIndex("MetadataId", "Timestamp")
                .IsDescending(false, true);

            // Maps the QE entity to its own physical table.
            b.ToTable("Entries_QE");
        });

        // A fourth copy of the 54-column layout; nothing in this block differs from Entries_E
        // except the names.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QES", b =>
        {
            b.Property<long>("Timestamp")
                .HasColumnType("bigint");

            b.Property<long>("MetadataId")
                .HasColumnType("bigint");

            b.Property<ulong>("BlockedRequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<float>("CPU_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P95")
                .HasColumnType("float");

            b.Property<ulong>("ConnectedClients")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ConnectedPushHubClients")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("DBQueryDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<float>("Disk_Free_P0")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P100")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P50")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P75")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P95")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P95")
                .HasColumnType("float");

            b.Property<byte>("Flags")
                .HasColumnType("tinyint unsigned");

            b.Property<float>("Health_P0")
                .HasColumnType("float");

            b.Property<float>("Health_P100")
                .HasColumnType("float");

            b.Property<float>("Health_P50")
                .HasColumnType("float");

            b.Property<float>("Health_P75")
                .HasColumnType("float");

            b.Property<float>("Health_P95")
                .HasColumnType("float");

            b.Property<ulong>("IncomingRequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<float>("Memory_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P95")
                .HasColumnType("float");

            b.Property<uint>("Memory_Used_MB_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("NetworkRx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("NetworkTx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("RequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("RequestDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("ResponseStatusCodes_000")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_2xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_4xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_5xx")
                .HasColumnType("bigint unsigned");

            // Same composite primary key rule as the other metric tables.
            b.HasKey("Timestamp", "MetadataId");

            // Same MetadataId-then-Timestamp-descending index as the other full-layout tables.
            b.HasIndex("MetadataId", "Timestamp")
                .IsDescending(false, true);

            // Maps the QES entity to Entries_QES.
            b.ToTable("Entries_QES");
        });

        // A narrower layout of 20 columns. It omits BlockedRequestCount, both connected-client
        // counts, and every CPU, disk, health, memory and network column. It keeps the database
        // and request durations, request counts, Flags and status codes, and adds
        // MetadataGroupId_Q. Entries_QESMEp, Entries_QSM and Entries_QSMEp use the same 20
        // columns.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QESM", b =>
        {
            b.Property<long>("Timestamp")
                .HasColumnType("bigint");

            b.Property<long>("MetadataId")
                .HasColumnType("bigint");

            // The five DBQueryDuration percentiles keep the uint type and the 0 to 4,294,967,295
            // range they have in the wider tables.
            b.Property<uint>("DBQueryDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P95")
                .HasColumnType("int unsigned");

            // Same eight-bit unsigned Flags column as the wider tables.
            b.Property<byte>("Flags")
                .HasColumnType("tinyint unsigned");

            b.Property<ulong>("IncomingRequestCount")
                .HasColumnType("bigint unsigned");

            // A NOT NULL signed bigint, so every row needs a value. No relationship is declared
            // for it, and in this table no index leads with it, so a filter on MetadataGroupId_Q
            // alone cannot be narrowed by an index here.
            b.Property<long>("MetadataGroupId_Q")
                .HasColumnType("bigint");

            b.Property<ulong>("RequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("RequestDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("ResponseStatusCodes_000")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_2xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_4xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_5xx")
                .HasColumnType("bigint unsigned");

            // Composite primary key on Timestamp then MetadataId, as in the wide tables.
            b.HasKey("Timestamp", "MetadataId");

            // The only secondary index on Entries_QESM; it covers MetadataId lookups but not
            // MetadataGroupId_Q.
            b.HasIndex("MetadataId", "Timestamp")
                .IsDescending(false, true);

            // Maps the QESM entity to Entries_QESM.
            b.ToTable("Entries_QESM");
        });

        // Same 20 columns as Entries_QESM. It differs by one extra index, on MetadataGroupId_Q.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QESMEp", b =>
        {
            b.Property<long>("Timestamp")
                .HasColumnType("bigint");

            b.Property<long>("MetadataId")
                .HasColumnType("bigint");

            b.Property<uint>("DBQueryDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<byte>("Flags")
                .HasColumnType("tinyint unsigned");

            b.Property<ulong>("IncomingRequestCount")
                .HasColumnType("bigint unsigned");

            // Same NOT NULL bigint as in Entries_QESM, but here the index further down lets
            // queries filter on it.
            b.Property<long>("MetadataGroupId_Q")
                .HasColumnType("bigint");

            b.Property<ulong>("RequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("RequestDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("ResponseStatusCodes_000")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_2xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_4xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_5xx")
                .HasColumnType("bigint unsigned");

            // One row per Timestamp and MetadataId pair in this table.
            b.HasKey("Timestamp", "MetadataId");

            // Serves reads of one MetadataGroupId_Q, newest Timestamp first. Among the ten tables,
            // Entries_QESMEp is the only one with an index on this column; Entries_QSM and
            // Entries_QSMEp declare the column without one.
            b.HasIndex("MetadataGroupId_Q", "Timestamp")
                .IsDescending(false, true);

            // A second, independent index, so lookups by MetadataId stay indexed alongside group
            // lookups.
            b.HasIndex("MetadataId", "Timestamp")
                .IsDescending(false, true);

            // Maps the QESMEp entity to Entries_QESMEp.
            b.ToTable("Entries_QESMEp");
        });

        // The fifth and last copy of the 54-column layout, with the same key and MetadataId index
        // as Entries_E.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QS", b =>
        {
            b.Property<long>("Timestamp")
                .HasColumnType("bigint");

            b.Property<long>("MetadataId")
                .HasColumnType("bigint");

            b.Property<ulong>("BlockedRequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<float>("CPU_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("CPU_Usage_P95")
                .HasColumnType("float");

            b.Property<ulong>("ConnectedClients")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ConnectedPushHubClients")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("DBQueryDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<float>("Disk_Free_P0")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P100")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P50")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P75")
                .HasColumnType("float");

            b.Property<float>("Disk_Free_P95")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("Disk_Usage_P95")
                .HasColumnType("float");

            b.Property<byte>("Flags")
                .HasColumnType("tinyint unsigned");

            b.Property<float>("Health_P0")
                .HasColumnType("float");

            b.Property<float>("Health_P100")
                .HasColumnType("float");

            b.Property<float>("Health_P50")
                .HasColumnType("float");

            b.Property<float>("Health_P75")
                .HasColumnType("float");

            b.Property<float>("Health_P95")
                .HasColumnType("float");

            b.Property<ulong>("IncomingRequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<float>("Memory_Usage_P0")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P100")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P50")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P75")
                .HasColumnType("float");

            b.Property<float>("Memory_Usage_P95")
                .HasColumnType("float");

            b.Property<uint>("Memory_Used_MB_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("Memory_Used_MB_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("NetworkRx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("NetworkTx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("RequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("RequestDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("ResponseStatusCodes_000")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_2xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_4xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_5xx")
                .HasColumnType("bigint unsigned");

            // The duplicate-pair rule applies here as in the other metric tables.
            b.HasKey("Timestamp", "MetadataId");

            // MetadataId ascending, Timestamp descending, matching the other full-layout tables.
            b.HasIndex("MetadataId", "Timestamp")
                .IsDescending(false, true);

            // Maps the QS entity to Entries_QS.
            b.ToTable("Entries_QS");
        });

        // The 20-column layout again. Like Entries_QESM, its only secondary index is on
        // MetadataId.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QSM", b =>
        {
            b.Property<long>("Timestamp")
                .HasColumnType("bigint");

            b.Property<long>("MetadataId")
                .HasColumnType("bigint");

            b.Property<uint>("DBQueryDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<byte>("Flags")
                .HasColumnType("tinyint unsigned");

            b.Property<ulong>("IncomingRequestCount")
                .HasColumnType("bigint unsigned");

            // Stored as NOT NULL bigint but not indexed in this table.
            b.Property<long>("MetadataGroupId_Q")
                .HasColumnType("bigint");

            b.Property<ulong>("RequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("RequestDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("ResponseStatusCodes_000")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_2xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_4xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_5xx")
                .HasColumnType("bigint unsigned");

            // Composite primary key, one row per pair.
            b.HasKey("Timestamp", "MetadataId");

            // The only secondary index here, so filters on MetadataGroupId_Q are not
            // index-assisted in Entries_QSM.
            b.HasIndex("MetadataId", "Timestamp")
                .IsDescending(false, true);

            // Maps the QSM entity to Entries_QSM.
            b.ToTable("Entries_QSM");
        });

        // Same 20 columns as Entries_QESMEp, but unlike that table it declares no index on
        // MetadataGroupId_Q.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QSMEp", b =>
        {
            b.Property<long>("Timestamp")
                .HasColumnType("bigint");

            b.Property<long>("MetadataId")
                .HasColumnType("bigint");

            b.Property<uint>("DBQueryDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("DBQueryDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<byte>("Flags")
                .HasColumnType("tinyint unsigned");

            b.Property<ulong>("IncomingRequestCount")
                .HasColumnType("bigint unsigned");

            // Same NOT NULL bigint group column, left unindexed in this table.
            b.Property<long>("MetadataGroupId_Q")
                .HasColumnType("bigint");

            b.Property<ulong>("RequestCount")
                .HasColumnType("bigint unsigned");

            b.Property<uint>("RequestDuration_P0")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P100")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P50")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P75")
                .HasColumnType("int unsigned");

            b.Property<uint>("RequestDuration_P95")
                .HasColumnType("int unsigned");

            b.Property<ulong>("ResponseStatusCodes_000")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_2xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_4xx")
                .HasColumnType("bigint unsigned");

            b.Property<ulong>("ResponseStatusCodes_5xx")
                .HasColumnType("bigint unsigned");

            b.HasKey("Timestamp", "MetadataId");

            // MetadataId then Timestamp descending, and the table's only secondary index.
            b.HasIndex("MetadataId", "Timestamp")
                .IsDescending(false, true);

            // Maps the QSMEp entity to Entries_QSMEp, the last of the nine metric tables.
            b.ToTable("Entries_QSMEp");
        });

        // Holds the descriptors that the metric tables refer to by MetadataId. Its key is a single
        // generated id, not a caller-supplied one.
        modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricMetadata", b =>
        {
            // ValueGeneratedOnAdd makes EF leave Id out of the INSERT and read the generated value
            // back into the entity afterward.
            b.Property<long>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("bigint");

            // Marks Id as an AUTO_INCREMENT column, so MySQL assigns increasing values, starting
            // from 1 by default on a new table.
            MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn<long>(b.Property<long>("Id"));

            // No IsRequired call appears, so this string column is nullable. HasMaxLength counts
            // characters, allowing up to 1024 per value.
            b.Property<string>("EndpointName")
                .HasMaxLength(1024)
                .HasColumnType("varchar(1024)");

            // Nullable, and limited to 256 characters, a quarter of the other string columns.
            b.Property<string>("EntityId")
                .HasMaxLength(256)
                .HasColumnType("varchar(256)");

            b.Property<string>("ModuleName")
                .HasMaxLength(1024)
                .HasColumnType("varchar(1024)");

            // A long? maps to a nullable bigint, so rows may have no QuantumSpaceId. B-tree
            // indexes still store NULL entries, so the indexes that start with this column include
            // such rows.
            b.Property<long?>("QuantumSpaceId")
                .HasColumnType("bigint");

            // Nullable and limited to 1024 characters, like EndpointName and ModuleName.
            b.Property<string>("ServiceName")
                .HasMaxLength(1024)
                .HasColumnType("varchar(1024)");

            // A single-column primary key on the auto-increment Id.
            b.HasKey("Id");

            // A prefix of 256 equals EntityId's full declared length, so the whole value is
            // indexed. With utf8mb4, at up to four bytes per character, that is at most 1,024
            // bytes, inside InnoDB's 3,072-byte key limit for DYNAMIC and COMPRESSED row formats.
            b.HasIndex("EntityId")
                .HasAnnotation("MySql:IndexPrefixLength", new[] { 256 });

            // A plain bigint index needs no prefix. It is non-unique, so many metadata rows may
            // share one QuantumSpaceId or all have NULL.
            b.HasIndex("QuantumSpaceId");

            // Only the first 256 of ServiceName's 1024 characters enter the index, so names
            // sharing those characters share an index key and are told apart by reading the rows.
            // A prefix index cannot cover a query or satisfy ORDER BY on the full column.
            b.HasIndex("ServiceName")
                .HasAnnotation("MySql:IndexPrefixLength", new[] { 256 });

            // Prefix lengths pair with columns by position: 0 leaves the bigint whole, and 128
            // cuts EntityId. At four bytes per character the key is at most 8 + 128 × 4 = 520
            // bytes.
            b.HasIndex("QuantumSpaceId", "EntityId")
                .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128 });

            // The same pattern for ServiceName, whose full 1024 characters would be too long to
            // index without a prefix.
            b.HasIndex("QuantumSpaceId", "ServiceName")
                .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128 });

            // Three 128-character prefixes keep the key at most 8 + 3 × 512 = 1,544 bytes with
            // utf8mb4. Full lengths would need 8 + 3 × 4,096 = 12,296 bytes, well past the
            // 3,072-byte limit.
            b.HasIndex("QuantumSpaceId", "ServiceName", "ModuleName", "EndpointName")
                .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 128, 128 });

            // Four prefixes give at most 8 + 4 × 512 = 2,056 bytes. None of the MetricMetadata
            // indexes is unique, so the database accepts two rows with identical descriptors and
            // distinguishes them only by Id.
            b.HasIndex("QuantumSpaceId", "EntityId", "ServiceName", "ModuleName", "EndpointName")
                .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 128, 128, 128 });

            // Unlike the metric tables, the table name here is the entity name itself, with no
            // Entries_ prefix.
            b.ToTable("MetricMetadata");
        });
#pragma warning restore CA1814 // Prefer jagged arrays over multidimensional
    }
}
