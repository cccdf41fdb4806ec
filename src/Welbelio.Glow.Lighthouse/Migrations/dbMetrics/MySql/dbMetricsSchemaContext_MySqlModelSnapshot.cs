/*
 * For the MySQL provider, records the shape of the metrics database as EF Core migrations last saw
 * it: nine entry tables keyed by (Timestamp, MetadataId) and a MetricMetadata table with an
 * auto-increment Id. When a migration is added, the EF Core tools build the current model from
 * dbMetricsSchemaContext_MySql and a second model by running BuildModel below. They turn the
 * difference between the two into schema steps. Five entry tables share one wide column set. The
 * other four keep only request, query-duration and status-code columns and add MetadataGroupId_Q.
 * Entry rows refer to metadata only by the MetadataId number, with no foreign key declared.
 */
using Welbelio.Glow.Lighthouse.MetricsDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql
{
    /// <summary>
    /// Binds this snapshot to dbMetricsSchemaContext_MySql. The migrations tools find a context's
    /// snapshot through this attribute, so the type here must stay the MySQL context whose
    /// migrations live in this namespace. If the model is edited by hand here instead of through a
    /// new migration, the next migration diff is computed against a model the database may not
    /// have.
    /// </summary>
    [DbContext(typeof(dbMetricsSchemaContext_MySql))]
    internal class dbMetricsSchemaContext_MySqlModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// EF Core calls this to fill modelBuilder when it needs the recorded model; every call
        /// below only registers metadata and touches no database. Each entity is named by a string
        /// rather than a CLR type, so the snapshot keeps building even when no class by that name
        /// exists.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // The identifier limit of 64 makes EF Core shorten any default key or index name that
            // would run longer, so names built from long table and column lists differ from the
            // plain convention. The ProductVersion annotation only names the EF Core release this
            // snapshot belongs to and changes nothing in the schema.
            modelBuilder
                .HasAnnotation("ProductVersion", "9.0.0")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // Sets auto-increment as the model-wide value generation strategy for integer keys. It
            // takes effect only where a key is eligible for generated values. MetricMetadata.Id
            // below is eligible. The entry tables' composite (Timestamp, MetadataId) keys declare
            // no generation, so every insert into them has to carry both values itself.
            MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);

            // Entries_E is the first of the five wide entry tables. Every non-key column here is a
            // non-nullable value type, so each maps to a NOT NULL column. A row cannot be saved
            // with a metric missing; the CLR default, such as 0, is written instead.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_E", b =>
                {
                    // Timestamp is a plain signed 64-bit integer, not a MySQL date type. Range
                    // filters and ordering on it are integer comparisons, and the database applies
                    // no time-zone handling, so any conversion to or from a point in time happens
                    // outside this schema.
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    // MetadataId has the same bigint type as MetricMetadata.Id, so joins on the
                    // two compare without conversion. No relationship is configured, so MySQL
                    // accepts a MetadataId that matches no metadata row and does not delete
                    // entries when their metadata row is removed.
                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    // ulong maps to bigint unsigned, range 0 to 18446744073709551615, so counts
                    // above long.MaxValue (9223372036854775807) still fit. Subtracting two such
                    // columns in SQL, for example 3 - 5, raises an out-of-range error in MySQL
                    // instead of giving -2, unless NO_UNSIGNED_SUBTRACTION mode is set. Deltas
                    // between rows therefore need a signed cast in the query or a computation in
                    // C#.
                    b.Property<ulong>("BlockedRequestCount")
                        .HasColumnType("bigint unsigned");

                    // Each measure is stored as five columns suffixed P0, P50, P75, P95 and P100.
                    // MySQL float is 4-byte single precision with about seven significant digits,
                    // matching the C# float. A value such as 0.1 is held only approximately, so
                    // SQL equality tests against literals can miss rows that look equal.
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

                    // ConnectedClients and ConnectedPushHubClients are separate unsigned 64-bit
                    // columns. Nothing in the schema ties one to the other, so any relation
                    // between them is kept only by the code that writes rows.
                    b.Property<ulong>("ConnectedClients")
                        .HasColumnType("bigint unsigned");

                    b.Property<ulong>("ConnectedPushHubClients")
                        .HasColumnType("bigint unsigned");

                    // The query-duration columns use uint and int unsigned, whose limits agree at
                    // 0 to 4294967295. Every value the property can hold is storable, and a
                    // negative value cannot be written at all.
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

                    // Disk_Free and Disk_Usage are separate float sets. The schema does not derive
                    // one from the other, so a row can hold any pair of values the writer
                    // supplies.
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

                    // Flags is a single byte stored as tinyint unsigned, 0 to 255, which leaves
                    // room for eight independent bits. The schema attaches no meaning to the
                    // individual values.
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

                    // IncomingRequestCount, RequestCount and BlockedRequestCount are independent
                    // columns with no check constraint linking them, so MySQL enforces no relation
                    // between the three counts.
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

                    // Memory_Used_MB is stored as an unsigned integer while Memory_Usage above is
                    // float. The two memory sets use different types and cannot be swapped without
                    // a column type change in a migration.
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

                    // NetworkRx and NetworkTx are unsigned 64-bit, the same range as the request
                    // counters, so a single row can record totals up to 18446744073709551615.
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

                    // The four ResponseStatusCodes columns are plain counters. MySQL does not
                    // check that they sum to RequestCount or to any other column.
                    b.Property<ulong>("ResponseStatusCodes_000")
                        .HasColumnType("bigint unsigned");

                    b.Property<ulong>("ResponseStatusCodes_2xx")
                        .HasColumnType("bigint unsigned");

                    b.Property<ulong>("ResponseStatusCodes_4xx")
                        .HasColumnType("bigint unsigned");

                    b.Property<ulong>("ResponseStatusCodes_5xx")
                        .HasColumnType("bigint unsigned");

                    // The composite primary key makes (Timestamp, MetadataId) unique. Two rows may
                    // share a Timestamp if their MetadataId differs, but inserting the same pair
                    // twice fails with a duplicate-key error. Under InnoDB the primary key is also
                    // the clustered order, so rows sit sorted by Timestamp first, which favours
                    // time-range scans across all metadata.
                    b.HasKey("Timestamp", "MetadataId");

                    // The secondary index flips the column order to (MetadataId ascending,
                    // Timestamp descending), so reads for one MetadataId can seek straight to it
                    // and walk newest first. MySQL 8.0 and later build a real descending index;
                    // earlier versions parse DESC and ignore it, and can still scan the resulting
                    // ascending index backwards.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // Without ToTable, EF Core would name the table after the DbSet or the class.
                    // Here the table name is pinned, and changing it means a migration that
                    // renames or rebuilds the table.
                    b.ToTable("Entries_E");
                });

            // Entries_Q repeats the Entries_E column list, key and index exactly; the two tables
            // differ here only by name. A column added to one appears in a diff for that table
            // alone.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_Q", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    // No database default is declared for this counter or the others, so EF Core
                    // always sends the property value on insert, which is 0 when it was never set.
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

                    // The byte Flags column appears in all nine entry tables with the same tinyint
                    // unsigned type.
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

                    // The key order, Timestamp then MetadataId, is the same in every entry table,
                    // so one time-range query shape works on each.
                    b.HasKey("Timestamp", "MetadataId");

                    // By convention this index is named IX_Entries_Q_MetadataId_Timestamp, which
                    // is 33 characters, well under the 64-character limit.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // The default index name above includes this table name, so renaming the table
                    // also changes the name EF Core expects for the index.
                    b.ToTable("Entries_Q");
                });

            // Entries_QE is the third table with the wide column set; its columns, key and index
            // are identical to those of Entries_E and Entries_Q.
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

                    // The clustered key keeps rows sorted by Timestamp on disk, but the database
                    // still guarantees no row order for queries that lack ORDER BY.
                    b.HasKey("Timestamp", "MetadataId");

                    // The key already starts with Timestamp, so this index is what lets a filter
                    // on MetadataId alone avoid a full scan. Without it, such queries would have
                    // to scan the whole key by time.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // Entries_QE is a separate physical table like the others, so one SQL query
                    // across several entry tables needs UNION ALL or separate queries.
                    b.ToTable("Entries_QE");
                });

            // Entries_QES also carries the wide column set, with the same key and index as the
            // tables above.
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

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // As with each entry table, this name must match what the context maps.
                    // Otherwise the next diff proposes a rename, or a drop followed by a create.
                    b.ToTable("Entries_QES");
                });

            // Entries_QESM is the first of four narrow entry tables. It keeps the query-duration,
            // request-duration, request-count, Flags and status-code columns and adds
            // MetadataGroupId_Q. It drops the CPU, disk, memory, health, network, blocked-request
            // and connected-client columns.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QESM", b =>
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

                    // MetadataGroupId_Q is a non-nullable bigint, so every row carries a value,
                    // and EF Core writes 0 when the property was never set. It is not part of the
                    // key, so two rows with the same (Timestamp, MetadataId) still collide even
                    // when their MetadataGroupId_Q values differ.
                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("bigint");

                    // RequestCount stays in the narrow tables while BlockedRequestCount does not.
                    // Totals computed across wide and narrow tables can only use the columns both
                    // share.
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

                    // This table declares only the MetadataId index. A query filtering by
                    // MetadataGroupId_Q here has no index on that column to seek with.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QESM");
                });

            // Entries_QESMEp has the same columns as Entries_QESM. It differs only by a second
            // index on MetadataGroupId_Q, declared below.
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

                    // This is the only entry table where MetadataGroupId_Q is both stored and
                    // indexed.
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

                    // This index orders rows by MetadataGroupId_Q, then by Timestamp newest first,
                    // so all rows sharing a group value can be read together by time. Its default
                    // name, IX_Entries_QESMEp_MetadataGroupId_Q_Timestamp, is 45 characters and
                    // needs no shortening.
                    b.HasIndex("MetadataGroupId_Q", "Timestamp")
                        .IsDescending(false, true);

                    // The per-MetadataId index is kept alongside the group index, so each of the
                    // two lookup paths has its own index. Every insert then updates both indexes
                    // plus the primary key.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QESMEp");
                });

            // Entries_QS returns to the wide column set and is shaped exactly like Entries_E, with
            // no MetadataGroupId_Q column.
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

                    // Both key columns are signed bigint, so a negative Timestamp or MetadataId is
                    // storable; nothing in the schema limits either to positive values.
                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QS");
                });

            // Entries_QSM has the narrow column set of Entries_QESM, including MetadataGroupId_Q.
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

                    // As in Entries_QESM, MetadataGroupId_Q is stored in this table but not
                    // indexed.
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

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QSM");
                });

            // Entries_QSMEp matches Entries_QSM column for column. Unlike Entries_QESMEp, it
            // declares no index on MetadataGroupId_Q.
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

                    // The only secondary index is on (MetadataId, Timestamp descending), as in
                    // Entries_QSM.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QSMEp");
                });

            // MetricMetadata holds the rows that the entry tables refer to by MetadataId. Under
            // #nullable disable with no IsRequired declared, each string property maps to a
            // varchar that allows NULL, so a row may lack any of them.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricMetadata", b =>
                {
                    // Id is generated on add. An insert with Id left at 0 lets MySQL assign the
                    // next AUTO_INCREMENT value, which EF Core reads back into the entity. A new
                    // metadata row's Id is therefore known after SaveChanges and can be used as
                    // MetadataId for entries.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    // UseMySqlIdentityColumn marks Id as AUTO_INCREMENT in the MySQL schema.
                    // InnoDB can leave gaps in these values after failed inserts or rollbacks, so
                    // nothing may assume Ids are consecutive.
                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<long>("Id"));

                    // HasMaxLength(1024) and varchar(1024) limit EndpointName to 1024 characters.
                    // EF Core does not check the length before saving. In strict SQL mode MySQL
                    // rejects a 1025-character value with an error; in non-strict mode it cuts the
                    // value to 1024 with a warning.
                    b.Property<string>("EndpointName")
                        .HasMaxLength(1024)
                        .HasColumnType("varchar(1024)");

                    // EntityId is shorter, at most 256 characters, so its single-column index
                    // below can take the whole value as its prefix.
                    b.Property<string>("EntityId")
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    // ModuleName, like ServiceName and EndpointName, allows up to 1024 characters
                    // but is indexed only by its first 128.
                    b.Property<string>("ModuleName")
                        .HasMaxLength(1024)
                        .HasColumnType("varchar(1024)");

                    // QuantumSpaceId is long?, mapped to a nullable bigint. It is a plain column
                    // with no foreign key, and NULL is a valid value that the indexes below also
                    // store.
                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("bigint");

                    // ServiceName is indexed on its own with a 256-character prefix, and inside
                    // the composite indexes with a 128-character prefix.
                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("varchar(1024)");

                    // Id alone is the primary key and no unique index is declared, so the
                    // descriptive columns may repeat freely. Two rows with identical
                    // QuantumSpaceId, EntityId, ServiceName, ModuleName and EndpointName are both
                    // accepted.
                    b.HasKey("Id");

                    // The MySql:IndexPrefixLength annotation gives per-column prefix lengths in
                    // characters. A prefix of 256 covers all of EntityId. With a four-byte
                    // character set such as utf8mb4, that is 1024 bytes, within InnoDB's 3072-byte
                    // key limit.
                    b.HasIndex("EntityId")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 256 });

                    // This is a plain single-column index on QuantumSpaceId. MySQL B-tree indexes
                    // include NULL entries, so IS NULL filters can use it too.
                    b.HasIndex("QuantumSpaceId");

                    // ServiceName allows 1024 characters, but the index keeps only the first 256.
                    // Two names sharing those 256 characters land on the same index entries, so
                    // MySQL must read the rows to tell them apart. A prefix index also cannot
                    // answer a query on this column by itself.
                    b.HasIndex("ServiceName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 256 });

                    // Each entry in a prefix array lines up with one column. The 0 leaves the
                    // bigint QuantumSpaceId unprefixed, and 128 keeps the first 128 characters of
                    // EntityId. By the leftmost-prefix rule, this index helps filters on
                    // QuantumSpaceId alone or QuantumSpaceId with EntityId, but not on EntityId
                    // alone.
                    b.HasIndex("QuantumSpaceId", "EntityId")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128 });

                    // This index has the same shape for QuantumSpaceId with ServiceName. A lookup
                    // by service inside one QuantumSpaceId compares only the first 128 characters
                    // in the index and checks the rest against the row.
                    b.HasIndex("QuantumSpaceId", "ServiceName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128 });

                    // A worked size for this index with four-byte characters: 3 string columns ×
                    // 128 characters × 4 bytes = 1536 bytes, plus 8 for the bigint, gives 1544
                    // bytes per entry. Indexing the full columns would need 3 × 1024 × 4 = 12288
                    // bytes, far over the 3072-byte InnoDB limit, which the prefixes keep it
                    // under.
                    b.HasIndex("QuantumSpaceId", "ServiceName", "ModuleName", "EndpointName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 128, 128 });

                    // With EntityId added, the entry grows to 4 × 512 + 8 = 2056 bytes, still
                    // under 3072. The default name
                    // IX_MetricMetadata_QuantumSpaceId_EntityId_ServiceName_ModuleName_EndpointName
                    // is 77 characters, so the 64-character limit set at the top makes EF Core
                    // shorten it. Any script that refers to this index by name must use the
                    // shortened form.
                    b.HasIndex("QuantumSpaceId", "EntityId", "ServiceName", "ModuleName", "EndpointName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 128, 128, 128 });

                    // The table name is pinned to MetricMetadata. It has no Entries_ prefix, so
                    // SQL that joins entries to metadata names this table directly.
                    b.ToTable("MetricMetadata");
                });
#pragma warning restore 612, 618
        }
    }
}
