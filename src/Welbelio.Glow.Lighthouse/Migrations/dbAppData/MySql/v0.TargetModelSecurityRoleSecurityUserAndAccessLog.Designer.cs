#pragma warning disable CS8981

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private void BuildTargetModel_29D(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.0")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);

            modelBuilder.Entity("SecurityRoleSecurityUser", b =>
                {
                    b.Property<int>("OtherRolesId")
                        .HasColumnType("int");

                    b.Property<int>("UsersWithOtherRolesId")
                        .HasColumnType("int");

                    b.HasKey("OtherRolesId", "UsersWithOtherRolesId");

                    b.HasIndex("UsersWithOtherRolesId");

                    b.ToTable("SecurityRoleSecurityUser");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppData.AccessLog", b =>
                {
                    b.Property<long>("TimestampMicrosecondsTicks")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<long>("TimestampMicrosecondsTicks"));

                    b.Property<Guid>("Id")
                        .HasColumnType("char(36)");

                    b.Property<int?>("FUserId")
                        .HasColumnType("int");

                    b.Property<int>("ForwardedPort")
                        .HasColumnType("int");

                    b.Property<int>("Port")
                        .HasColumnType("int");

                    b.Property<string>("QueryString")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("varchar(32)")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<int>("ResponseContentLength")
                        .HasColumnType("int");

                    b.Property<string>("ResponseContentType")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<int>("ResponseHTTPStatusCode")
                        .HasColumnType("int");

                    b.Property<string>("ResponseHeaders")
                        .IsRequired()
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<string>("ResponseMetadata")
                        .IsRequired()
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<byte[]>("ResponsePayload")
                        .IsRequired()
                        .HasMaxLength(16777216)
                        .HasColumnType("longblob");

                    b.Property<byte[]>("ResponseRaw")
                        .IsRequired()
                        .HasMaxLength(16777216)
                        .HasColumnType("longblob");

                    b.Property<int>("ServiceClientStatusCode")
                        .HasColumnType("int");

                    b.Property<long?>("TimestampMicroseconds")
                        .HasColumnType("bigint");

                    b.Property<long>("TimestampRequested")
                        .HasColumnType("bigint");

                    b.HasKey("TimestampMicrosecondsTicks");

                    b.HasIndex("FUserId");

                    b.ToTable("AccessLog");
                });
#pragma warning restore 612, 618
        }
    }
}
