using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1861

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    [DbContext(typeof(dbAppDataSchemaContext_Sqlite))]
    partial class dbAppDataSchemaContext_SqliteModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// EF Core compares the current model against this snapshot to work out the next migration.
        /// The snapshot must therefore keep matching the schema the migrations have built, and a
        /// hand edit here changes what the next migration contains.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "9.0.23");

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache0", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache1", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache10", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache11", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache12", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache13", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache14", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache15", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache16", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache17", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache18", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache19", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache2", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache20", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache21", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache22", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache23", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache24", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache3", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache4", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache5", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache6", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache7", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache8", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache9", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCaches9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry0", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry1", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry10", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry11", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry12", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry13", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry14", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry15", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry16", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry17", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry18", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry19", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry2", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry20", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry21", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry22", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry23", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry24", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry3", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry4", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry5", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry6", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry7", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry8", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry9", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AbsoluteExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("AddedAt")
                        .HasColumnType("TEXT");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("EditAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SlidingExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SlidingExpirationSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Value_Buffer")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long?>("Value_Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value_String")
                        .HasMaxLength(16777216)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheEntries9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag0", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag1", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag10", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag11", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag12", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag13", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag14", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag15", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag16", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag17", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag18", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag19", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag2", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag20", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag21", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag22", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag23", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag24", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag3", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag4", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag5", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag6", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag7", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag8", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag9", b =>
                {
                    b.Property<long>("CacheEntryId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheTagId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CacheEntryId", "CacheTagId");

                    b.HasIndex("CacheTagId");

                    b.ToTable("AppCacheEntryTag9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag0", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag1", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag10", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag11", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag12", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag13", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag14", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag15", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag16", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag17", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag18", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag19", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag2", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag20", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag21", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag22", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag23", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag24", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag3", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag4", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag5", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag6", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag7", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag8", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag9", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CacheId");

                    b.ToTable("AppCacheTags9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket0", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket1", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket10", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket11", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket12", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket13", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket14", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket15", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket16", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket17", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket18", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket19", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket2", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket20", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket21", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket22", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket23", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket24", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket3", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket4", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket5", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket6", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket7", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket8", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket9", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppFSMBuckets9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag0", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag1", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag10", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag11", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag12", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag13", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag14", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag15", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag16", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag17", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag18", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag19", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag2", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag20", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag21", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag22", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag23", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag24", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag3", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag4", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag5", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag6", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag7", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag8", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag9", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMBucketTags9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine0", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine1", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine10", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine11", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine12", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine13", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine14", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine15", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine16", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine17", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine18", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine19", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine20", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine21", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine22", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine23", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine24", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine3", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine4", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine5", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine6", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine7", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine8", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine9", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BucketId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CurrentStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FSMCompletionRequested")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFailedState")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastStatusUpdateAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxTransitionCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.PrimitiveCollection<string>("PendingStateIds")
                        .HasColumnType("TEXT");

                    b.Property<string>("RayId")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SwitchingToStateId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserStatesJson")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("CurrentStateId");

                    b.HasIndex("SwitchingToStateId");

                    b.ToTable("AppFSMMachines9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState0", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState1", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState10", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState11", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState12", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState13", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState14", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState15", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState16", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState17", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState18", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState19", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState2", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState20", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState21", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState22", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState23", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState24", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState3", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState4", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState5", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState6", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState7", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState8", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState9", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CompleteFSM")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserStateId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FSMId");

                    b.ToTable("AppFSMMachineStates9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag0", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag1", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag10", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag11", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag12", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag13", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag14", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag15", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag16", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag17", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag18", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag19", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag2", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag20", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag21", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag22", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag23", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag24", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag3", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag4", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag5", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag6", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag7", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag8", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag9", b =>
                {
                    b.Property<Guid>("FSMId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("FSMId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppFSMMachineTag9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob0", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob1", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob10", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob11", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob12", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob13", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob14", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob15", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob16", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob17", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob18", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob19", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob20", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob21", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob22", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob23", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob24", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob3", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob4", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob5", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob6", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob7", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob8", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob9", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("AddedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AssignedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AssignedToEntity")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("AssignmentTimeoutAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CompletedAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CronExpression")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long>("EditAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExecutionTimeMS")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FailureException")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("FailureMessage")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<int>("Failures")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JobType")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LastStatusUpdateAtTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("RequestData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("ResultData")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("RunCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Serializer")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("StatusPercentage")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timestamp")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobs9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue0", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue1", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue10", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue11", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue12", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue13", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue14", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue15", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue16", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue17", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue18", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue19", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue2", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue20", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue21", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue22", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue23", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue24", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue3", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue4", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue5", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue6", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue7", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue8", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue9", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPaused")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppJobQueues9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag0", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag1", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag10", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag11", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag12", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag13", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag14", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag15", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag16", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag17", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag18", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag19", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag2", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag20", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag21", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag22", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag23", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag24", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag3", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag4", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag5", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag6", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag7", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag8", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag9", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameNormalized")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<long>("QueueId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QueueId");

                    b.ToTable("AppJobQueueTags9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag0", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag0", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag1", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag1", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag10", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag10", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag11", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag11", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag12", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag12", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag13", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag13", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag14", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag14", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag15", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag15", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag16", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag16", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag17", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag17", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag18", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag18", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag19", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag19", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag2", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag2", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag20", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag20", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag21", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag21", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag22", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag22", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag23", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag24", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag24", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag3", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag3", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag4", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag4", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag5", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag5", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag6", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag6", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag7", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag7", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag8", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag8", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag9", b =>
                {
                    b.Property<Guid>("JobId")
                        .HasColumnType("TEXT");

                    b.Property<long>("TagId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.HasKey("JobId", "TagId");

                    b.HasIndex("TagId");

                    b.ToTable("AppJobTag9", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppMutex", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AbsoluteExpirationAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(8192)
                        .HasColumnType("TEXT");

                    b.Property<string>("EntityId")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("OwnerCode")
                        .HasColumnType("INTEGER");

                    b.Property<long>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Scope")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ServiceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceNameNormalized")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("Timestamp")
                        .IsConcurrencyToken()
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AbsoluteExpirationAt");

                    b.HasIndex("QuantumSpaceId", "ServiceNameNormalized", "Name")
                        .IsUnique()
                        .HasAnnotation("MySql:IndexPrefixLength", new[] { 0, 128, 512 });

                    b.ToTable("AppMutexes");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry0", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache0", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry1", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache1", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry10", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache10", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry11", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache11", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry12", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache12", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry13", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache13", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry14", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache14", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry15", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache15", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry16", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache16", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry17", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache17", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry18", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache18", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry19", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache19", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry2", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache2", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry20", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache20", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry21", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache21", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry22", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache22", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry23", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache23", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry24", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache24", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry3", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache3", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry4", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache4", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry5", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache5", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry6", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache6", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry7", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache7", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry8", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache8", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry9", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache9", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag0", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry0", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag0", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag1", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry1", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag1", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag10", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry10", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag10", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag11", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry11", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag11", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag12", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry12", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag12", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag13", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry13", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag13", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag14", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry14", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag14", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag15", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry15", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag15", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag16", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry16", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag16", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag17", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry17", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag17", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag18", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry18", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag18", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag19", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry19", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag19", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag2", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry2", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag2", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag20", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry20", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag20", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag21", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry21", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag21", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag22", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry22", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag22", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag23", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry23", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag23", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag24", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry24", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag24", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag3", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry3", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag3", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag4", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry4", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag4", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag5", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry5", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag5", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag6", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry6", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag6", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag7", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry7", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag7", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag8", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry8", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag8", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntryTag9", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry9", "CacheEntry")
                        .WithMany("Tags")
                        .HasForeignKey("CacheEntryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag9", "CacheTag")
                        .WithMany()
                        .HasForeignKey("CacheTagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CacheEntry");

                    b.Navigation("CacheTag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag0", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache0", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag1", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache1", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag10", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache10", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag11", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache11", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag12", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache12", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag13", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache13", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag14", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache14", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag15", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache15", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag16", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache16", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag17", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache17", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag18", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache18", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag19", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache19", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag2", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache2", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag20", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache20", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag21", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache21", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag22", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache22", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag23", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache23", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag24", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache24", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag3", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache3", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag4", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache4", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag5", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache5", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag6", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache6", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag7", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache7", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag8", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache8", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheTag9", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache9", "Cache")
                        .WithMany()
                        .HasForeignKey("CacheId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Cache");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag0", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket0", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag1", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket1", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag10", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket10", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag11", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket11", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag12", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket12", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag13", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket13", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag14", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket14", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag15", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket15", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag16", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket16", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag17", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket17", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag18", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket18", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag19", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket19", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag2", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket2", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag20", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket20", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag21", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket21", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag22", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket22", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag23", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket23", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag24", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket24", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag3", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket3", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag4", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket4", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag5", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket5", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag6", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket6", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag7", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket7", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag8", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket8", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag9", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket9", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Bucket");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine0", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket0", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState0", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState0", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine1", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket1", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState1", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState1", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine10", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket10", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState10", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState10", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine11", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket11", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState11", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState11", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine12", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket12", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState12", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState12", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine13", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket13", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState13", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState13", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine14", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket14", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState14", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState14", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine15", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket15", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState15", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState15", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine16", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket16", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState16", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState16", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine17", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket17", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState17", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState17", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine18", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket18", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState18", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState18", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine19", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket19", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState19", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState19", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine2", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket2", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState2", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState2", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine20", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket20", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState20", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState20", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine21", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket21", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState21", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState21", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine22", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket22", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState22", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState22", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine23", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket23", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState23", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState23", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine24", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket24", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState24", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState24", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine3", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket3", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState3", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState3", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine4", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket4", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState4", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState4", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine5", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket5", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState5", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState5", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine6", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket6", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState6", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState6", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine7", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket7", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState7", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState7", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine8", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket8", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState8", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState8", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine9", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucket9", "Bucket")
                        .WithMany()
                        .HasForeignKey("BucketId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState9", "CurrentState")
                        .WithMany()
                        .HasForeignKey("CurrentStateId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState9", "SwitchingToState")
                        .WithMany()
                        .HasForeignKey("SwitchingToStateId");

                    b.Navigation("Bucket");

                    b.Navigation("CurrentState");

                    b.Navigation("SwitchingToState");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState0", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine0", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState1", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine1", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState10", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine10", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState11", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine11", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState12", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine12", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState13", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine13", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState14", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine14", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState15", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine15", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState16", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine16", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState17", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine17", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState18", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine18", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState19", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine19", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState2", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine2", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState20", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine20", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState21", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine21", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState22", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine22", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState23", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine23", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState24", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine24", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState3", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine3", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState4", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine4", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState5", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine5", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState6", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine6", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState7", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine7", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState8", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine8", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineState9", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine9", "FSM")
                        .WithMany("States")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag0", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine0", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag0", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag1", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine1", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag1", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag10", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine10", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag10", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag11", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine11", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag11", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag12", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine12", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag12", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag13", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine13", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag13", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag14", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine14", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag14", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag15", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine15", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag15", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag16", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine16", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag16", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag17", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine17", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag17", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag18", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine18", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag18", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag19", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine19", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag19", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag2", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine2", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag2", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag20", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine20", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag20", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag21", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine21", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag21", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag22", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine22", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag22", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag23", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine23", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag23", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag24", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine24", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag24", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag3", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine3", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag3", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag4", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine4", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag4", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag5", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine5", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag5", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag6", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine6", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag6", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag7", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine7", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag7", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag8", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine8", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag8", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachineTag9", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine9", "FSM")
                        .WithMany("Tags")
                        .HasForeignKey("FSMId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMBucketTag9", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("FSM");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob0", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue0", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob1", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue1", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob10", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue10", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob11", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue11", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob12", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue12", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob13", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue13", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob14", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue14", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob15", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue15", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob16", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue16", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob17", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue17", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob18", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue18", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob19", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue19", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob2", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue2", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob20", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue20", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob21", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue21", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob22", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue22", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob23", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue23", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob24", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue24", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob3", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue3", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob4", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue4", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob5", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue5", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob6", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue6", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob7", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue7", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob8", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue8", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob9", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue9", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag0", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue0", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag1", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue1", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag10", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue10", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag11", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue11", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag12", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue12", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag13", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue13", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag14", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue14", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag15", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue15", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag16", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue16", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag17", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue17", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag18", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue18", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag19", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue19", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag2", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue2", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag20", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue20", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag21", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue21", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag22", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue22", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag23", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue23", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag24", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue24", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag3", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue3", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag4", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue4", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag5", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue5", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag6", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue6", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag7", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue7", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag8", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue8", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag9", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueue9", "Queue")
                        .WithMany()
                        .HasForeignKey("QueueId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Queue");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag0", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob0", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag0", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag1", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob1", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag1", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag10", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob10", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag10", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag11", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob11", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag11", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag12", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob12", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag12", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag13", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob13", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag13", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag14", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob14", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag14", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag15", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob15", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag15", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag16", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob16", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag16", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag17", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob17", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag17", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag18", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob18", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag18", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag19", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob19", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag19", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag2", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob2", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag2", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag20", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob20", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag20", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag21", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob21", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag21", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag22", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob22", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag22", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag23", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob23", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag23", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag24", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob24", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag24", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag3", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob3", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag3", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag4", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob4", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag4", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag5", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob5", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag5", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag6", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob6", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag6", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag7", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob7", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag7", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag8", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob8", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag8", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobTag9", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob9", "Job")
                        .WithMany("Tags")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJobQueueTag9", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Job");

                    b.Navigation("Tag");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry0", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry1", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry10", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry11", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry12", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry13", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry14", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry15", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry16", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry17", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry18", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry19", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry2", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry20", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry21", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry22", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry23", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry24", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry3", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry4", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry5", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry6", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry7", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry8", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppCacheEntry9", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine0", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine1", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine10", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine11", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine12", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine13", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine14", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine15", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine16", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine17", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine18", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine19", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine2", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine20", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine21", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine22", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine23", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine24", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine3", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine4", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine5", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine6", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine7", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine8", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppFSMMachine9", b =>
                {
                    b.Navigation("States");

                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob0", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob1", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob10", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob11", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob12", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob13", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob14", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob15", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob16", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob17", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob18", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob19", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob2", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob20", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob21", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob22", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob23", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob24", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob3", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob4", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob5", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob6", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob7", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob8", b =>
                {
                    b.Navigation("Tags");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.AppJob9", b =>
                {
                    b.Navigation("Tags");
                });
#pragma warning restore 612, 618
        }
    }
}
