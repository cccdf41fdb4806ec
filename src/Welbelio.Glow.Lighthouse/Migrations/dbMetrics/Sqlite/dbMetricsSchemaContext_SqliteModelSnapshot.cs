/*
 * Records the last migrated shape of the SQLite metrics schema: nine metric-entry tables and one
 * MetricMetadata table. When a new migration is added, Entity Framework Core builds a model from
 * BuildModel, compares it with the model the context configures now, and turns the differences
 * into that migration's steps. Entities are named by string, not by CLR type, so this model does
 * not depend on the entity classes keeping their current shape. Every entry table keys rows on
 * (Timestamp, MetadataId) and indexes (MetadataId, Timestamp). The entry tables declare no
 * relationship to MetricMetadata, so an entry's MetadataId matches MetricMetadata.Id by value
 * only.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.Sqlite
{
    [DbContext(typeof(dbMetricsSchemaContext_Sqlite))]
    partial class dbMetricsSchemaContext_SqliteModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// The migrations tooling calls this override to rebuild the snapshot model. Each Entity
        /// call describes one table on its own, and nothing here refers to another table, so the
        /// calls can run in any order. Entities appear sorted by name, which is how the tooling
        /// writes them. The method only describes a model and touches no database. If this body is
        /// edited by hand, the next generated migration is diffed against the edited model, and the
        /// database can drift from what the code expects.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Stores the version of the Entity Framework Core tooling that last wrote this
            // snapshot as a model annotation. It is metadata only. It creates no column or table.
            modelBuilder
                .HasAnnotation("ProductVersion", "9.0.0");

            // The first of five wide entry tables. MetricEntry_E, MetricEntry_Q, MetricEntry_QE,
            // MetricEntry_QES and MetricEntry_QS declare the same columns, key, index and column
            // types, and differ only in entity and table name. A column added to one of them is
            // not added to the others unless each entity is changed to match.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_E", b =>
                {
                    // Timestamp and MetadataId come first because they form the key, and the
                    // tooling lists key columns before the rest. All other properties follow in
                    // ordinal name order. That is why, for example, CPU_Usage_P100 comes before
                    // CPU_Usage_P50 ("1" sorts before "5"). The order of lines here says nothing
                    // about column meaning.
                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    // MetadataId is a plain long with no navigation or foreign-key call. Deleting
                    // a MetricMetadata row therefore does not remove or block entry rows that
                    // still carry its Id.
                    b.Property<long>("MetadataId")
                        .HasColumnType("INTEGER");

                    // In SQLite, INTEGER storage holds signed 64-bit values. The unsigned ulong,
                    // uint and byte counters below are all mapped to that one storage type, and
                    // the Entity Framework Core SQLite provider does the conversion between the
                    // CLR type and the stored integer.
                    b.Property<ulong>("BlockedRequestCount")
                        .HasColumnType("INTEGER");

                    // A float property maps to REAL, and SQLite stores REAL as an 8-byte
                    // floating-point number. A value written from a float and read back into a
                    // float keeps its single-precision value. Database-side arithmetic on these
                    // columns runs in double precision.
                    b.Property<float>("CPU_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P95")
                        .HasColumnType("REAL");

                    // ConnectedClients and ConnectedPushHubClients are ulong counters stored as
                    // INTEGER. They exist only in the wide tables and are missing from the four
                    // tables whose names end in M or MEp.
                    b.Property<ulong>("ConnectedClients")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ConnectedPushHubClients")
                        .HasColumnType("INTEGER");

                    // Each measured quantity here has five columns with the suffixes _P0, _P50,
                    // _P75, _P95 and _P100. Ordinal sorting splits them as P0, P100, P50, P75,
                    // P95. Code that reads or writes a group should address each column by name,
                    // never by position in this list.
                    b.Property<uint>("DBQueryDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P95")
                        .HasColumnType("INTEGER");

                    // Disk_Free and Disk_Usage are two separate five-column float groups. Nothing
                    // in the schema ties one to the other, so any relation between their values
                    // depends on the code that fills them.
                    b.Property<float>("Disk_Free_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P95")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P95")
                        .HasColumnType("REAL");

                    // Flags is a single byte stored as INTEGER, and every entry table has it. The
                    // schema puts no constraint on which bit values are allowed.
                    b.Property<byte>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Health_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P95")
                        .HasColumnType("REAL");

                    // IncomingRequestCount, RequestCount and BlockedRequestCount are three
                    // independent ulong columns. No check constraint relates them, so the database
                    // accepts any mix of values, including a blocked count larger than either
                    // request count.
                    b.Property<ulong>("IncomingRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Memory_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P95")
                        .HasColumnType("REAL");

                    // Memory_Used_MB uses uint and INTEGER, while Memory_Usage above uses float
                    // and REAL. The two groups differ in storage type as well as name, so they
                    // cannot be swapped without a type conversion.
                    b.Property<uint>("Memory_Used_MB_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P95")
                        .HasColumnType("INTEGER");

                    // NetworkRx and NetworkTx are ulong counters. Like the other wide-table-only
                    // columns, they are absent from the narrow tables.
                    b.Property<ulong>("NetworkRx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("NetworkTx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("RequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P95")
                        .HasColumnType("INTEGER");

                    // There are four ulong columns for status-code buckets, with the suffixes
                    // _000, _2xx, _4xx and _5xx. No column exists for any other bucket, so the
                    // schema stores counts only for these four.
                    b.Property<ulong>("ResponseStatusCodes_000")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_2xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_4xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_5xx")
                        .HasColumnType("INTEGER");

                    // The composite primary key lets only one row exist per (Timestamp,
                    // MetadataId) pair. Inserting a second row with the same pair fails with a
                    // constraint error instead of overwriting the first. The key starts with
                    // Timestamp, so its index serves filters and range scans on Timestamp across
                    // all metadata ids.
                    b.HasKey("Timestamp", "MetadataId");

                    // This second index puts MetadataId first with Timestamp descending
                    // (IsDescending(false, true) flags only the second column). For example, if
                    // metadata id 7 has rows at timestamps 100, 200 and 300, the index stores them
                    // as 300, 200, 100 within id 7. A query for the newest rows of one id can then
                    // read from the front of that range without sorting.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // The table name is set explicitly. Renaming the CLR entity class therefore
                    // does not rename the table, as long as this mapping stays the same.
                    b.ToTable("Entries_E");
                });

            // This entity has the same column set, key and index as the previous one and maps to
            // its own table, Entries_Q. Rows in the two tables are stored independently, and the
            // schema does not link them in any way.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_Q", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MetadataId")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("BlockedRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<float>("CPU_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<ulong>("ConnectedClients")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ConnectedPushHubClients")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Disk_Free_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P95")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<byte>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Health_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P95")
                        .HasColumnType("REAL");

                    b.Property<ulong>("IncomingRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Memory_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<uint>("Memory_Used_MB_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("NetworkRx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("NetworkTx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("RequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_000")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_2xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_4xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_5xx")
                        .HasColumnType("INTEGER");

                    // This is the same (Timestamp, MetadataId) primary key, scoped to Entries_Q. A
                    // pair stored in Entries_E does not stop the same pair from being inserted
                    // here.
                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    // The table name differs from the entity's CLR name only in its prefix:
                    // Entries_ instead of MetricEntry_. All nine entry tables follow this pattern.
                    b.ToTable("Entries_Q");
                });

            // This entity is another member of the wide group, with identical columns, key and
            // index, stored in Entries_QE.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QE", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MetadataId")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("BlockedRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<float>("CPU_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<ulong>("ConnectedClients")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ConnectedPushHubClients")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Disk_Free_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P95")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<byte>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Health_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P95")
                        .HasColumnType("REAL");

                    b.Property<ulong>("IncomingRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Memory_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<uint>("Memory_Used_MB_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("NetworkRx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("NetworkTx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("RequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_000")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_2xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_4xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_5xx")
                        .HasColumnType("INTEGER");

                    // Each entry table defines its own copy of this key. Changing the key on one
                    // entity leaves the other eight unchanged.
                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QE");
                });

            // This entity is the last of the wide tables that sort before the narrow ones, and it
            // is stored in Entries_QES.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QES", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MetadataId")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("BlockedRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<float>("CPU_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<ulong>("ConnectedClients")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ConnectedPushHubClients")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Disk_Free_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P95")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<byte>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Health_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P95")
                        .HasColumnType("REAL");

                    b.Property<ulong>("IncomingRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Memory_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<uint>("Memory_Used_MB_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("NetworkRx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("NetworkTx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("RequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_000")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_2xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_4xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_5xx")
                        .HasColumnType("INTEGER");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QES");
                });

            // The first of four narrow entry tables: QESM, QESMEp, QSM and QSMEp. Each keeps the
            // key, Flags, the request and DB-query duration groups, the request counters and the
            // status-code buckets. Each drops the CPU, disk, health, memory, network and
            // client-count columns and BlockedRequestCount, and adds MetadataGroupId_Q.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QESM", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MetadataId")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("IncomingRequestCount")
                        .HasColumnType("INTEGER");

                    // MetadataGroupId_Q is a non-nullable long that appears only in the narrow
                    // tables. The schema declares no key, relationship or constraint that ties its
                    // values to any other table.
                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("RequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_000")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_2xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_4xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_5xx")
                        .HasColumnType("INTEGER");

                    // The narrow tables use the same (Timestamp, MetadataId) key as the wide ones.
                    // One row is allowed per metadata id per timestamp, and a duplicate pair is
                    // rejected.
                    b.HasKey("Timestamp", "MetadataId");

                    // Only MetadataId leads an index here. A filter on MetadataGroupId_Q in
                    // Entries_QESM has no supporting index in this model, so SQLite has to scan
                    // the table for it.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QESM");
                });

            // This entity has the same columns as MetricEntry_QESM but is stored in its own table,
            // Entries_QESMEp. Unlike the other narrow tables, it has an extra index on
            // MetadataGroupId_Q.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QESMEp", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MetadataId")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("IncomingRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("RequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_000")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_2xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_4xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_5xx")
                        .HasColumnType("INTEGER");

                    b.HasKey("Timestamp", "MetadataId");

                    // Among all nine entry tables, this is the only index led by
                    // MetadataGroupId_Q. It has the same descending-Timestamp layout as the
                    // MetadataId index, so rows for one group value are ordered newest first. For
                    // example, with group 3 holding timestamps 50 and 90, the row at 90 is read
                    // first.
                    b.HasIndex("MetadataGroupId_Q", "Timestamp")
                        .IsDescending(false, true);

                    // The table also keeps the per-MetadataId index that every other entry table
                    // has. Each write to Entries_QESMEp therefore updates the primary-key index
                    // and two secondary indexes.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QESMEp");
                });

            // This entity is another wide-column entry table with the standard key and MetadataId
            // index, stored in Entries_QS.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QS", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MetadataId")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("BlockedRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<float>("CPU_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("CPU_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<ulong>("ConnectedClients")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ConnectedPushHubClients")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Disk_Free_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Free_P95")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Disk_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<byte>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Health_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Health_P95")
                        .HasColumnType("REAL");

                    b.Property<ulong>("IncomingRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<float>("Memory_Usage_P0")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P100")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P50")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P75")
                        .HasColumnType("REAL");

                    b.Property<float>("Memory_Usage_P95")
                        .HasColumnType("REAL");

                    b.Property<uint>("Memory_Used_MB_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Memory_Used_MB_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("NetworkRx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("NetworkTx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("RequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_000")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_2xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_4xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_5xx")
                        .HasColumnType("INTEGER");

                    // Same composite key rule: an insert whose (Timestamp, MetadataId) pair
                    // already exists in Entries_QS fails.
                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QS");
                });

            // This entity is a narrow table with the same columns as MetricEntry_QESM, stored in
            // Entries_QSM. It has the MetadataId index only.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QSM", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MetadataId")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("IncomingRequestCount")
                        .HasColumnType("INTEGER");

                    // MetadataGroupId_Q is stored here as a plain column. With no index led by it,
                    // lookups by group value rely on a table scan.
                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("RequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_000")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_2xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_4xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_5xx")
                        .HasColumnType("INTEGER");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QSM");
                });

            // This entity is the last narrow table, with the same columns as MetricEntry_QSM,
            // stored in Entries_QSMEp. Its index set is the same as the QSM table's, not the wider
            // one defined for Entries_QESMEp.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QSMEp", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MetadataId")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("DBQueryDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("IncomingRequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("RequestCount")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P0")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P100")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P50")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P75")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("RequestDuration_P95")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_000")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_2xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_4xx")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("ResponseStatusCodes_5xx")
                        .HasColumnType("INTEGER");

                    b.HasKey("Timestamp", "MetadataId");

                    // The descending-Timestamp index on MetadataId is the only secondary index
                    // declared for this table.
                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QSMEp");
                });

            // Describes the MetricMetadata table whose Id values the entry tables hold in
            // MetadataId. No index on this table is marked unique, so the schema allows several
            // rows with identical name fields and the same QuantumSpaceId.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricMetadata", b =>
                {
                    // A long key with ValueGeneratedOnAdd gets its value from the database when
                    // the row is inserted. The value assigned to the entity before SaveChanges is
                    // not the one that ends up stored, and the generated Id is read back
                    // afterwards.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // A string property without an IsRequired call is nullable, so EndpointName
                    // may be NULL. SQLite does not enforce the declared maximum length on TEXT
                    // columns, so the 1024 limit is recorded in the model but not checked by the
                    // database.
                    b.Property<string>("EndpointName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    // EntityId has a declared maximum of 256 characters, shorter than the three
                    // name columns. SQLite does not enforce that limit either.
                    b.Property<string>("EntityId")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    // ModuleName is another nullable text column with a declared limit of 1024. It
                    // is indexed only as part of the two widest composite indexes.
                    b.Property<string>("ModuleName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    // QuantumSpaceId is a nullable long, so a metadata row can exist without one.
                    // In an equality filter, NULL does not match any value, including another
                    // NULL.
                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    // ServiceName is nullable TEXT with a declared limit of 1024. It has its own
                    // index and also appears in three composite indexes.
                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    // Id alone is the primary key. No other column or combination of columns is
                    // unique at the database level.
                    b.HasKey("Id");

                    // The MySql:IndexPrefixLength annotation carries an index prefix length for a
                    // MySQL provider. SQLite has no prefix-length indexes, so under this context
                    // every index covers whole column values, and the annotation only keeps the
                    // model comparable with one built for that provider.
                    b.HasIndex("EntityId")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 256 });

                    // This index serves filters on QuantumSpaceId alone. Because it is an
                    // ordinary, non-unique index, any number of metadata rows may share one
                    // QuantumSpaceId, NULL included.
                    b.HasIndex("QuantumSpaceId");

                    // ServiceName has its own index so that lookups by service name do not need
                    // QuantumSpaceId, which leads all the composite indexes.
                    b.HasIndex("ServiceName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 256 });

                    // In the prefix array, position i belongs to the i-th index column. Here
                    // QuantumSpaceId takes 0 and EntityId takes 128, which has an effect only
                    // under a provider that reads the annotation.
                    b.HasIndex("QuantumSpaceId", "EntityId")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128 });

                    // QuantumSpaceId leads this index, so a query on ServiceName alone cannot seek
                    // through it. The standalone ServiceName index covers that case.
                    b.HasIndex("QuantumSpaceId", "ServiceName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128 });

                    // Because index columns are matched from the left, this four-column index also
                    // supports a filter on (QuantumSpaceId, ServiceName) or on (QuantumSpaceId,
                    // ServiceName, ModuleName). A filter on ModuleName alone gets no benefit from
                    // it.
                    b.HasIndex("QuantumSpaceId", "ServiceName", "ModuleName", "EndpointName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 128, 128 });

                    // This is the widest lookup, with EntityId placed between QuantumSpaceId and
                    // the three name columns. The prefix array has five entries, one per column,
                    // with 0 for the integer column and 128 for each text column.
                    b.HasIndex("QuantumSpaceId", "EntityId", "ServiceName", "ModuleName", "EndpointName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 128, 128, 128 });

                    // The table is named explicitly as MetricMetadata, so this table name stays
                    // fixed if the entity class is renamed.
                    b.ToTable("MetricMetadata");
                });
#pragma warning restore 612, 618
        }
    }
}
