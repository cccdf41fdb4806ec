using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    partial class InitialSchema
    {
        /// <inheritdoc />
        private void BuildTargetModel_14D(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.db_Key", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid");

                    b.Property<byte[]>("Key")
                        .IsRequired()
                        .HasColumnType("bytea");

                    b.Property<DateTime>("LastUpdateTimeUTC")
                        .IsConcurrencyToken()
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("timestamp with time zone");

                    b.HasKey("Id");

                    b.ToTable("app_encryption_keys");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.db_SwitchLogEntry", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<long>("Id"));

                    b.Property<long>("AcceptedBy")
                        .HasColumnType("bigint");

                    b.Property<DateTime?>("AcceptedDateTimeUTC")
                        .HasColumnType("timestamp with time zone");

                    b.Property<int>("ActiveApi")
                        .HasColumnType("integer");

                    b.Property<Guid>("ClusterId")
                        .IsConcurrencyToken()
                        .HasColumnType("uuid");

                    b.Property<long>("EnactedBy")
                        .HasColumnType("bigint");

                    b.Property<DateTime?>("EnactedDateTimeUTC")
                        .HasColumnType("timestamp with time zone");

                    b.Property<DateTime>("LogDateTimeUTC")
                        .HasColumnType("timestamp with time zone");

                    b.Property<long>("PendingLogEntryId")
                        .HasColumnType("bigint");

                    b.Property<long>("ProposedBy")
                        .HasColumnType("bigint");

                    b.Property<DateTime>("ProposedDateTimeUTC")
                        .HasColumnType("timestamp with time zone");

                    b.Property<int>("Status")
                        .HasColumnType("integer");

                    b.Property<int>("SwitchApi")
                        .HasColumnType("integer");

                    b.Property<int>("Type")
                        .HasColumnType("integer");

                    b.Property<byte[]>("TypeData")
                        .HasMaxLength(16777216)
                        .HasColumnType("bytea");

                    b.HasKey("Id");

                    b.HasIndex("AcceptedDateTimeUTC");

                    b.HasIndex("ActiveApi");

                    b.HasIndex("ClusterId");

                    b.HasIndex("EnactedDateTimeUTC");

                    b.HasIndex("PendingLogEntryId");

                    b.HasIndex("ProposedDateTimeUTC");

                    b.HasIndex("Status");

                    b.HasIndex("SwitchApi");

                    b.ToTable("app_switch_log");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.db_TransactionLog", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<long>("Id"));

                    b.Property<long>("AcceptedBy")
                        .HasColumnType("bigint");

                    b.Property<DateTime?>("AcceptedDateTimeUTC")
                        .HasColumnType("timestamp with time zone");

                    b.Property<int>("ActiveApi")
                        .HasColumnType("integer");

                    b.Property<Guid>("ClusterId")
                        .IsConcurrencyToken()
                        .HasColumnType("uuid");

                    b.Property<long>("EnactedBy")
                        .HasColumnType("bigint");

                    b.Property<DateTime?>("EnactedDateTimeUTC")
                        .HasColumnType("timestamp with time zone");

                    b.Property<DateTime>("LogDateTimeUTC")
                        .HasColumnType("timestamp with time zone");

                    b.Property<long>("PendingLogEntryId")
                        .HasColumnType("bigint");

                    b.Property<long>("ProposedBy")
                        .HasColumnType("bigint");

                    b.Property<DateTime>("ProposedDateTimeUTC")
                        .HasColumnType("timestamp with time zone");

                    b.Property<int>("Status")
                        .HasColumnType("integer");

                    b.Property<int>("SwitchApi")
                        .HasColumnType("integer");

                    b.Property<int>("Type")
                        .HasColumnType("integer");

                    b.Property<byte[]>("TypeData")
                        .HasMaxLength(16777216)
                        .HasColumnType("bytea");

                    b.HasKey("Id");

                    b.HasIndex("AcceptedDateTimeUTC");

                    b.HasIndex("ActiveApi");

                    b.HasIndex("ClusterId");

                    b.HasIndex("EnactedDateTimeUTC");

                    b.HasIndex("PendingLogEntryId");

                    b.HasIndex("ProposedDateTimeUTC");

                    b.HasIndex("Status");

                    b.HasIndex("SwitchApi");

                    b.ToTable("app_transaction_log");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.db_WebUIActionLogEntry", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<long>("Id"));

                    b.Property<string>("Action")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("character varying(256)");

                    b.Property<long>("AuthenticatedUserId")
                        .HasColumnType("bigint");

                    b.Property<DateTime>("InsertTimestamp")
                        .HasColumnType("timestamp with time zone");

                    b.Property<string>("ProjectName")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("character varying(1024)");

                    b.Property<string>("Request")
                        .IsRequired()
                        .HasMaxLength(262144)
                        .HasColumnType("character varying(262144)");

                    b.Property<string>("Response")
                        .IsRequired()
                        .HasMaxLength(262144)
                        .HasColumnType("character varying(262144)");

                    b.HasKey("Id");

                    b.HasIndex("AuthenticatedUserId");

                    b.ToTable("app_webui_action_log");
                });
#pragma warning restore 612, 618
        }
    }
}
