using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.MetricsDatabase;
using System;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.PostgreSQL
{
    [DbContext(typeof(dbMetricsSchemaContext_PostgreSQL))]
    internal class dbMetricsSchemaContext_PostgreSQLModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "9.0.0")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_E", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<decimal>("BlockedRequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ConnectedPushHubClients")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("smallint");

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
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("NetworkTx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("numeric(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_E", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_Q", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<decimal>("BlockedRequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ConnectedPushHubClients")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("smallint");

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
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("NetworkTx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("numeric(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_Q", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QE", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<decimal>("BlockedRequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ConnectedPushHubClients")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("smallint");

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
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("NetworkTx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("numeric(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QE", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QES", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<decimal>("BlockedRequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ConnectedPushHubClients")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("smallint");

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
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("NetworkTx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("numeric(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QES", (string)null);
                });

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
                        .HasColumnType("smallint");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("numeric(20,0)");

                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("bigint");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("numeric(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QESM", (string)null);
                });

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
                        .HasColumnType("smallint");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("numeric(20,0)");

                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("bigint");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("numeric(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataGroupId_Q", "Timestamp")
                        .IsDescending(false, true);

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QESMEp", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricEntry_QS", b =>
                {
                    b.Property<long>("Timestamp")
                        .HasColumnType("bigint");

                    b.Property<long>("MetadataId")
                        .HasColumnType("bigint");

                    b.Property<decimal>("BlockedRequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ConnectedPushHubClients")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("smallint");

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
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("NetworkTx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("numeric(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QS", (string)null);
                });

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
                        .HasColumnType("smallint");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("numeric(20,0)");

                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("bigint");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("numeric(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QSM", (string)null);
                });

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
                        .HasColumnType("smallint");

                    b.Property<decimal>("IncomingRequestCount")
                        .HasColumnType("numeric(20,0)");

                    b.Property<long>("MetadataGroupId_Q")
                        .HasColumnType("bigint");

                    b.Property<decimal>("RequestCount")
                        .HasColumnType("numeric(20,0)");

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
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_2xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_4xx")
                        .HasColumnType("numeric(20,0)");

                    b.Property<decimal>("ResponseStatusCodes_5xx")
                        .HasColumnType("numeric(20,0)");

                    b.HasKey("Timestamp", "MetadataId");

                    b.HasIndex("MetadataId", "Timestamp")
                        .IsDescending(false, true);

                    b.ToTable("Entries_QSMEp", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.MetricsDatabase.MetricMetadata", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<long>("Id"));

                    b.Property<string>("EndpointName")
                        .HasMaxLength(1024)
                        .HasColumnType("character varying(1024)");

                    b.Property<string>("EntityId")
                        .HasMaxLength(256)
                        .HasColumnType("character varying(256)");

                    b.Property<string>("ModuleName")
                        .HasMaxLength(1024)
                        .HasColumnType("character varying(1024)");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("bigint");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("character varying(1024)");

                    b.HasKey("Id");

                    b.HasIndex("EntityId")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 256 });

                    b.HasIndex("QuantumSpaceId");

                    b.HasIndex("ServiceName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 256 });

                    b.HasIndex("QuantumSpaceId", "EntityId")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128 });

                    b.HasIndex("QuantumSpaceId", "ServiceName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128 });

                    b.HasIndex("QuantumSpaceId", "ServiceName", "ModuleName", "EndpointName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 128, 128 });

                    b.HasIndex("QuantumSpaceId", "EntityId", "ServiceName", "ModuleName", "EndpointName")
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 128, 128, 128 });

                    b.ToTable("MetricMetadata", (string)null);
                });
#pragma warning restore 612, 618
        }
    }
}
