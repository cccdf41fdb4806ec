using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1861

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    partial class DropAppDataSchema
    {
        /// <inheritdoc />
        private void BuildTargetModel_13_Designer(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "8.0.2");

            modelBuilder.Entity("EmailLetters", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("ClientId")
                        .HasColumnType("TEXT");

                    b.Property<DateTimeOffset>("TimeStampUTC")
                        .HasColumnType("INTEGER");

                    b.Property<int>("__RowLastUpdatedByNode")
                        .HasColumnType("INTEGER");

                    b.Property<int>("status")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("EmailLetters");
                });

            modelBuilder.Entity("EventEntries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AgentChainLinkClientId")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("ClientId")
                        .HasColumnType("TEXT");

                    b.Property<int?>("ClientId1")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ClientId2")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ClientId3")
                        .HasColumnType("INTEGER");

                    b.Property<DateTimeOffset>("TimeStampUTC")
                        .HasColumnType("INTEGER");

                    b.Property<int>("__RowLastUpdatedByNode")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("EventEntries");
                });

            modelBuilder.Entity("FiberStateDictionaries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("__RowCreateDate")
                        .HasColumnType("INTEGER");

                    b.Property<int>("__RowLastUpdatedByNode")
                        .HasColumnType("INTEGER");

                    b.Property<int>("__RowState")
                        .HasColumnType("INTEGER");

                    b.Property<int>("__RowUpdateCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("__RowUpdateDate")
                        .HasColumnType("INTEGER");

                    b.Property<string>("assembly_qualified_name")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int?>("key_id")
                        .HasColumnType("INTEGER");

                    b.Property<string>("key_text")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int?>("tbFiberGlowEvents_Id")
                        .HasColumnType("INTEGER");

                    b.Property<string>("value_json")
                        .IsRequired()
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("value_text")
                        .IsRequired()
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("var_binary_1")
                        .IsRequired()
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("var_binary_2")
                        .IsRequired()
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int?>("var_int_1")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("var_int_2")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("var_int8_1")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("var_int8_2")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("FiberStateDictionaries");
                });
#pragma warning restore 612, 618
        }
    }
}
