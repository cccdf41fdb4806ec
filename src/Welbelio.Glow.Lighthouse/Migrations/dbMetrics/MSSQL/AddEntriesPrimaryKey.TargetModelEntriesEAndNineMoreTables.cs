/*
 * Describes to Entity Framework Core the SQL Server schema as it stands once the
 * AddEntriesPrimaryKey migration is applied: nine metric entry tables and one MetricMetadata
 * table. EF Core calls BuildTargetModel to build the migration's TargetModel, and the method only
 * configures the ModelBuilder it receives. Every entry table gets the composite primary key
 * (Timestamp, MetadataId) and an index on MetadataId ascending and Timestamp descending.
 * Entries_QESM, Entries_QESMEp, Entries_QSM and Entries_QSMEp have a reduced column set plus
 * MetadataGroupId_Q. The other five entry tables have the full set of resource measures.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MSSQL
{
    /// <inheritdoc />
    public partial class AddEntriesPrimaryKey : Migration
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "9.0.0")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes IDENTITY the default way to generate key values on SQL Server. In this model
            // only MetricMetadata.Id is marked as generated on add, so it is the one IDENTITY
            // column. The entry tables' key columns are plain bigint, and every insert must supply
            // them.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Entities and properties are named by string, so this description carries its own
            // names and column types rather than reading them from the current classes. Entries_E
            // holds one row per (Timestamp, MetadataId) pair.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_E", b =>
                {
                    // Timestamp is a signed 64-bit bigint and the leading primary key column. The
                    // schema fixes no unit or epoch for it, only the range of a long.
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    // No foreign key is declared for MetadataId. The database therefore accepts
                    // any bigint here, including one with no matching MetricMetadata row.
                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    // Counters such as BlockedRequestCount are stored as decimal(20,0): whole
                    // numbers of up to 20 digits with no fraction. That covers every unsigned
                    // 64-bit value (the largest, 18,446,744,073,709,551,615, has 20 digits), where
                    // bigint stops at 9,223,372,036,854,775,807.
                    b.Property<decimal>("BlockedRequestCount")
                        .HasColumnType("decimal(20,0)");

                    // CPU usage is kept in five real columns told apart by the suffixes P0, P50,
                    // P75, P95 and P100. real is a 4-byte float with about seven significant
                    // digits, so 12.3456789 reads back as roughly 12.34568.
                    b.Property<float>("CPU_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P95")
                        .HasColumnType("real");

                    // Both connection counts use scale 0, so these columns hold whole numbers
                    // only, like the request counters.
                    b.Property<decimal>("ConnectedClients")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ConnectedPushHubClients")
                        .HasColumnType("decimal(20,0)");

                    // DBQueryDuration is bigint, unlike the float resource measures, so durations
                    // are whole numbers in whatever unit the writer uses. It has the same five
                    // suffixes as every other measure in this table.
                    b.Property<long>("DBQueryDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P95")
                        .HasColumnType("bigint");

                    // Disk_Free and Disk_Usage each get their own five real columns. Nothing in
                    // the schema ties a free value to its usage value.
                    b.Property<float>("Disk_Free_P0")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P100")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P50")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P75")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P95")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P95")
                        .HasColumnType("real");

                    // Flags is a tinyint, 0 to 255, which matches a C# byte exactly, so up to
                    // eight independent bits fit. The schema gives no meaning to any bit.
                    b.Property<byte>("Flags")
                        .HasColumnType("tinyint");

                    // Health is another real measure with the same five suffixes. As with CPU and
                    // memory, no check constraint bounds it, so any finite float, including a
                    // negative one, is accepted.
                    b.Property<float>("Health_P0")
                        .HasColumnType("real");

                    b.Property<float>("Health_P100")
                        .HasColumnType("real");

                    b.Property<float>("Health_P50")
                        .HasColumnType("real");

                    b.Property<float>("Health_P75")
                        .HasColumnType("real");

                    b.Property<float>("Health_P95")
                        .HasColumnType("real");

                    // IncomingRequestCount, RequestCount and BlockedRequestCount are separate
                    // counters. No constraint relates them, so a row may hold a blocked count
                    // larger than its incoming count.
                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("decimal(20,0)");

                    // Memory is recorded twice: Memory_Usage as real and Memory_Used_MB as bigint,
                    // each with its own five suffixed columns.
                    b.Property<float>("Memory_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P95")
                        .HasColumnType("real");

                    // Memory_Used_MB is a long mapped to bigint. A fractional megabyte figure has
                    // to be rounded or truncated before it reaches this property.
                    b.Property<long>("Memory_Used_MB_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P95")
                        .HasColumnType("bigint");

                    // Network receive and transmit totals use decimal(20,0), which leaves room
                    // beyond the signed 64-bit limit of bigint.
                    b.Property<decimal>("NetworkRx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("NetworkTx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("decimal(20,0)");

                    // RequestDuration has the same bigint type and suffix set as DBQueryDuration,
                    // so the two line up column for column.
                    b.Property<long>("RequestDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P95")
                        .HasColumnType("bigint");

                    // Response counts are split into four buckets by suffix: 000, 2xx, 4xx and
                    // 5xx. No column exists for 1xx or 3xx codes.
                    b.Property<decimal>("ResponseStatusCodes_000")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("decimal(20,0)");

                    // The primary key is (Timestamp, MetadataId) in that order. A second row with
                    // the same pair fails with a key violation, while the same MetadataId at a new
                    // Timestamp is accepted. SQL Server makes a primary key clustered by default,
                    // which stores rows in timestamp order first.
                    b.HasKey("Timestamp", "MetadataId");

                    // The index reverses the key's column order and sorts Timestamp descending, so
                    // rows for one MetadataId are read newest first. For example, the latest row
                    // for MetadataId 42 is the first index entry under 42, read without a separate
                    // sort. The booleans pair with the columns: false keeps MetadataId ascending
                    // and true makes Timestamp descending.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // The entity maps to Entries_E. In each entry table here, the table suffix
                    // matches the suffix of the entity's name.
                    b.ToTable("Entries_E");
                });

            // Entries_Q repeats Entries_E column for column, with the same key and index; only the
            // entity and table names differ.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_Q", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    // Every property in this table has a non-nullable CLR type, so every column is
                    // NOT NULL. Through EF, a counter left unset is written as 0, the CLR default,
                    // not as NULL.
                    b.Property<decimal>("BlockedRequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<float>("CPU_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P95")
                        .HasColumnType("real");

                    b.Property<decimal>("ConnectedClients")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ConnectedPushHubClients")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("DBQueryDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<float>("Disk_Free_P0")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P100")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P50")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P75")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P95")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P95")
                        .HasColumnType("real");

                    // An unset Flags value is stored as 0, with no bits set.
                    b.Property<byte>("Flags")
                        .HasColumnType("tinyint");

                    b.Property<float>("Health_P0")
                        .HasColumnType("real");

                    b.Property<float>("Health_P100")
                        .HasColumnType("real");

                    b.Property<float>("Health_P50")
                        .HasColumnType("real");

                    b.Property<float>("Health_P75")
                        .HasColumnType("real");

                    b.Property<float>("Health_P95")
                        .HasColumnType("real");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<float>("Memory_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P95")
                        .HasColumnType("real");

                    b.Property<long>("Memory_Used_MB_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("NetworkRx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("NetworkTx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("RequestDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("ResponseStatusCodes_000")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("decimal(20,0)");

                    // Rows here are unique per (Timestamp, MetadataId), and the database generates
                    // neither value.
                    b.HasKey("Timestamp", "MetadataId");

                    // A range query such as MetadataId 7 between two timestamps can seek on both
                    // columns of this index.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // Entries_Q is its own table, independent of Entries_E; nothing in the schema
                    // keeps the two in step.
                    b.ToTable("Entries_Q");
                });

            // Entries_QE has the same full column set, key and index as Entries_E and Entries_Q.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QE", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<decimal>("BlockedRequestCount")
                        .HasColumnType("decimal(20,0)");

                    // After the two key columns, properties are listed in ordinal name order. That
                    // is why CPU_Usage_P100 comes before CPU_Usage_P50: the character 1 sorts
                    // before 5.
                    b.Property<float>("CPU_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P95")
                        .HasColumnType("real");

                    b.Property<decimal>("ConnectedClients")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ConnectedPushHubClients")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("DBQueryDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<float>("Disk_Free_P0")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P100")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P50")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P75")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P95")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P95")
                        .HasColumnType("real");

                    b.Property<byte>("Flags")
                        .HasColumnType("tinyint");

                    b.Property<float>("Health_P0")
                        .HasColumnType("real");

                    b.Property<float>("Health_P100")
                        .HasColumnType("real");

                    b.Property<float>("Health_P50")
                        .HasColumnType("real");

                    b.Property<float>("Health_P75")
                        .HasColumnType("real");

                    b.Property<float>("Health_P95")
                        .HasColumnType("real");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<float>("Memory_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P95")
                        .HasColumnType("real");

                    b.Property<long>("Memory_Used_MB_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("NetworkRx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("NetworkTx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("RequestDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("ResponseStatusCodes_000")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("decimal(20,0)");

                    // The key columns get no IDENTITY even though identity is the model default,
                    // because the key here spans two columns and neither is marked as generated on
                    // add.
                    b.HasKey("Timestamp", "MetadataId");

                    // The same MetadataId-then-newest-Timestamp ordering as the other entry
                    // tables.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // Mapped to Entries_QE.
                    b.ToTable("Entries_QE");
                });

            // Entries_QES is another table with the full column set and the same key and index
            // layout as Entries_E.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QES", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<decimal>("BlockedRequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<float>("CPU_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P95")
                        .HasColumnType("real");

                    b.Property<decimal>("ConnectedClients")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ConnectedPushHubClients")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("DBQueryDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<float>("Disk_Free_P0")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P100")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P50")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P75")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P95")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P95")
                        .HasColumnType("real");

                    b.Property<byte>("Flags")
                        .HasColumnType("tinyint");

                    b.Property<float>("Health_P0")
                        .HasColumnType("real");

                    b.Property<float>("Health_P100")
                        .HasColumnType("real");

                    b.Property<float>("Health_P50")
                        .HasColumnType("real");

                    b.Property<float>("Health_P75")
                        .HasColumnType("real");

                    b.Property<float>("Health_P95")
                        .HasColumnType("real");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<float>("Memory_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P95")
                        .HasColumnType("real");

                    b.Property<long>("Memory_Used_MB_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("NetworkRx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("NetworkTx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("RequestDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("ResponseStatusCodes_000")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("decimal(20,0)");

                    // A composite key, again with Timestamp first and MetadataId second.
                    b.HasKey("Timestamp", "MetadataId");

                    // Each insert into this table maintains both this index and the primary key.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // Mapped to Entries_QES.
                    b.ToTable("Entries_QES");
                });

            // Entries_QESM has a reduced column set. It keeps the key columns, DBQueryDuration and
            // RequestDuration with their five suffixes, Flags, IncomingRequestCount, RequestCount,
            // the four response buckets and MetadataGroupId_Q. It has no CPU, disk, health,
            // memory, network, blocked-request or connected-client columns.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QESM", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<byte>("Flags")
                        .HasColumnType("tinyint");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("decimal(20,0)");

                    // MetadataGroupId_Q is a non-nullable bigint, so every row carries a value.
                    // With no foreign key declared, the database does not check it against any
                    // other table.
                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("bigint");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("RequestDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("ResponseStatusCodes_000")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("decimal(20,0)");

                    // The key and MetadataId index match the full tables. MetadataGroupId_Q is not
                    // indexed here, so filtering this table on it alone has no supporting index.
                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QESM");
                });

            // Entries_QESMEp has exactly the columns of Entries_QESM but adds an index on
            // MetadataGroupId_Q.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QESMEp", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<byte>("Flags")
                        .HasColumnType("tinyint");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("bigint");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("RequestDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("ResponseStatusCodes_000")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("decimal(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    // Among all tables in this model, only this one indexes MetadataGroupId_Q,
                    // again with Timestamp descending. A query for group 5 can read the index
                    // range under 5 newest first and stop once it has the rows it needs.
                    b.HasIndex("MetadataGroupId_Q", "Timestamp")
                        .IsDescending(false, true);

                    // The MetadataId index stays next to the group index, so an insert here
                    // updates two secondary indexes as well as the primary key.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QESMEp");
                });

            // Entries_QS has the full column set and the same key and index as Entries_E.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QS", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<decimal>("BlockedRequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<float>("CPU_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("CPU_Usage_P95")
                        .HasColumnType("real");

                    b.Property<decimal>("ConnectedClients")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ConnectedPushHubClients")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("DBQueryDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<float>("Disk_Free_P0")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P100")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P50")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P75")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Free_P95")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("Disk_Usage_P95")
                        .HasColumnType("real");

                    // Flags has the same tinyint type here as in every other entry table.
                    b.Property<byte>("Flags")
                        .HasColumnType("tinyint");

                    b.Property<float>("Health_P0")
                        .HasColumnType("real");

                    b.Property<float>("Health_P100")
                        .HasColumnType("real");

                    b.Property<float>("Health_P50")
                        .HasColumnType("real");

                    b.Property<float>("Health_P75")
                        .HasColumnType("real");

                    b.Property<float>("Health_P95")
                        .HasColumnType("real");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<float>("Memory_Usage_P0")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P100")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P50")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P75")
                        .HasColumnType("real");

                    b.Property<float>("Memory_Usage_P95")
                        .HasColumnType("real");

                    b.Property<long>("Memory_Used_MB_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("Memory_Used_MB_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("NetworkRx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("NetworkTx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("RequestDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("ResponseStatusCodes_000")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("decimal(20,0)");

                    // As in the other full tables, a row is identified only by its timestamp and
                    // metadata id.
                    b.HasKey("Timestamp", "MetadataId");

                    // Newest-first order within each MetadataId, matching the other entry tables.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // Mapped to Entries_QS.
                    b.ToTable("Entries_QS");
                });

            // Entries_QSM has the same reduced column set as Entries_QESM, including
            // MetadataGroupId_Q.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QSM", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<byte>("Flags")
                        .HasColumnType("tinyint");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("decimal(20,0)");

                    // MetadataGroupId_Q is stored but not indexed in this table.
                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("bigint");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("RequestDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("ResponseStatusCodes_000")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("decimal(20,0)");

                    // Rows are keyed by (Timestamp, MetadataId) as elsewhere, even though this
                    // table also carries a group id.
                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QSM");
                });

            // Entries_QSMEp has the reduced column set. Unlike Entries_QESMEp, it has no index on
            // MetadataGroupId_Q, only the MetadataId index.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QSMEp", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("DBQueryDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<byte>("Flags")
                        .HasColumnType("tinyint");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("bigint");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("decimal(20,0)");

                    b.Property<long>("RequestDuration_P0")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P100")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P50")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P75")
                        .HasColumnType("bigint");

                    b.Property<long>("RequestDuration_P95")
                        .HasColumnType("bigint");

                    b.Property<decimal>("ResponseStatusCodes_000")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("decimal(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("decimal(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // Mapped to Entries_QSMEp.
                    b.ToTable("Entries_QSMEp");
                });

            // MetricMetadata describes a source by QuantumSpaceId, EntityId, ServiceName,
            // ModuleName and EndpointName, and is keyed by a database-generated Id.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricMetadata", b =>
                {
                    // ValueGeneratedOnAdd here, together with the identity call below, makes Id an
                    // IDENTITY column. SQL Server assigns it on insert, and EF reads the new value
                    // back after saving.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    // No seed or increment is given, so SQL Server's defaults apply: the first row
                    // gets 1 and each following row one more. Gaps can still appear after failed
                    // inserts.
                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    // The string columns are nvarchar with fixed maximums. With nullable reference
                    // types disabled and no IsRequired call, each of them allows NULL. nvarchar
                    // uses two bytes per character, so 1024 characters can take up to 2,048 bytes.
                    b.Property<string>("EndpointName")
                        .HasMaxLength(1024)
                        .HasColumnType("nvarchar(1024)");

                    // EntityId has a lower limit of 256 characters.
                    b.Property<string>("EntityId")
                        .HasMaxLength(256)
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("ModuleName")
                        .HasMaxLength(1024)
                        .HasColumnType("nvarchar(1024)");

                    // QuantumSpaceId is the only nullable numeric column in the model. Rows
                    // without one store NULL, which SQL Server sorts before all values in an
                    // ascending index.
                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("bigint");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("nvarchar(1024)");

                    // Id alone is the key, so it does not stop two rows from holding the same name
                    // combination.
                    b.HasKey("Id");

                    // None of the MetricMetadata indexes is unique, so the database accepts
                    // several rows with identical names. The MySql:IndexPrefixLength annotation is
                    // a MySQL provider setting carried in the model; SQL Server has no prefix
                    // indexes and indexes whole columns. Here it asks for 256 characters, which is
                    // all of EntityId.
                    b.HasIndex("EntityId")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 256 });

                    // A single-column index on QuantumSpaceId; the composite indexes below also
                    // start with this column.
                    b.HasIndex("QuantumSpaceId");

                    // ServiceName holds up to 1024 characters, but the prefix annotation asks for
                    // 256, so under a MySQL provider only the first 256 characters would be
                    // indexed.
                    b.HasIndex("ServiceName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 256 });

                    // Each prefix array follows the index's columns in order, and 0 means the
                    // whole column. Here QuantumSpaceId is indexed whole and EntityId by its first
                    // 128 characters.
                    b.HasIndex("QuantumSpaceId", "EntityId")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128 });

                    // The prefix array {0, 128} gives the whole QuantumSpaceId and the first 128
                    // characters of ServiceName.
                    b.HasIndex("QuantumSpaceId", "ServiceName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128 });

                    // A lookup giving QuantumSpaceId, ServiceName, ModuleName and EndpointName can
                    // seek on all four columns. One that omits ServiceName can use only the
                    // leading QuantumSpaceId part. The prefix array has one entry for each of the
                    // four columns.
                    b.HasIndex("QuantumSpaceId", "ServiceName", "ModuleName", "EndpointName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 128, 128 });

                    // The widest index puts EntityId right after QuantumSpaceId. It has five
                    // columns and five prefix entries, with each string column limited to 128
                    // characters under MySQL.
                    b.HasIndex("QuantumSpaceId", "EntityId", "ServiceName", "ModuleName", "EndpointName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 128, 128, 128 });

                    // The table name MetricMetadata is set explicitly, so it does not depend on
                    // the name of any context property.
                    b.ToTable("MetricMetadata");
                });
#pragma warning restore 612, 618
        }
    }
}
