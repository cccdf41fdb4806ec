#nullable disable

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql
{
    partial class CreateEntries
    {
        /// <inheritdoc />
        private void BuildTargetModel_3D(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.12")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            modelBuilder.Entity("Welbelio.Glow.Common.Database.Metric.MetricEntry", b =>
                {
                    b.Property<long>("idEntry")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint(20)");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<long>("idEntry"));

                    b.Property<float>("CPU")
                        .HasColumnType("float");

                    b.Property<float>("MemoryMB")
                        .HasColumnType("float");

                    b.Property<int>("MetadataId")
                        .HasColumnType("int(11)");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("timestamp");

                    b.HasKey("idEntry")
                        .HasName("PK_Entries_QES");

                    b.HasIndex("MetadataId", "Timestamp");

                    b.ToTable("MetricEntry");
                });

            modelBuilder.Entity("Welbelio.Glow.Common.Database.Metric.MetricMetadata", b =>
                {
                    b.Property<int>("idMetadata")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int(11)");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("idMetadata"));

                    b.Property<long?>("Frequency")
                        .HasColumnType("bigint(20)");

                    b.Property<string>("Identifier")
                        .HasMaxLength(68)
                        .HasColumnType("varchar(68)");

                    b.Property<long?>("NTFSid")
                        .HasColumnType("bigint(20)");

                    b.Property<string>("Type")
                        .HasMaxLength(36)
                        .HasColumnType("varchar(36)");

                    b.Property<long?>("Volume")
                        .HasColumnType("bigint(20)");

                    b.HasKey("idMetadata");

                    b.ToTable("MetricMetadata");
                });

            modelBuilder.Entity("Welbelio.Glow.Common.Database.Metric.MetricEntry", b =>
                {
                    b.HasOne("Welbelio.Glow.Common.Database.Metric.MetricMetadata", "Metadata")
                        .WithMany("Entries")
                        .HasForeignKey("MetadataId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK");

                    b.Navigation("Metadata");
                });

            modelBuilder.Entity("Welbelio.Glow.Common.Database.Metric.MetricMetadata", b =>
                {
                    b.Navigation("Entries");
                });
#pragma warning restore 612, 618
        }
    }
}
