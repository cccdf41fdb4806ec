using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    partial class v0
    {
        /// <inheritdoc />
        private void BuildTargetModel_7D(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            modelBuilder.Entity("Welbelio.Glow.Base.dbGlowSchemaContext`1+BaseUser`1+BaseToken`1+BasePermission`1+BaseRole`1+BasePermissionGroup`1[[Welbelio.Glow.Lighthouse.Database.RootAppDataSchemaContext+User, Welbelio.Glow.Lighthouse, Version=2.5.4.0, Culture=neutral, PublicKeyToken=null],[Welbelio.Glow.Lighthouse.Database.RootAppDataSchemaContext+Token, Welbelio.Glow.Lighthouse, Version=2.5.4.0, Culture=neutral, PublicKeyToken=null],[Welbelio.Glow.Lighthouse.Database.RootAppDataSchemaContext+Permission, Welbelio.Glow.Lighthouse, Version=2.5.4.0, Culture=neutral, PublicKeyToken=null],[Welbelio.Glow.Lighthouse.Database.RootAppDataSchemaContext+Role, Welbelio.Glow.Lighthouse, Version=2.5.4.0, Culture=neutral, PublicKeyToken=null],[Welbelio.Glow.Lighthouse.Database.RootAppDataSchemaContext+PermissionGroup, Welbelio.Glow.Lighthouse, Version=2.5.4.0, Culture=neutral, PublicKeyToken=null]]+TimeLimits", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<long?>("AccessedAt")
                        .HasColumnType("bigint");

                    b.Property<int>("AutomaticDeletionHours")
                        .HasColumnType("int");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("bigint");

                    b.Property<int>("MaximumSessionDurationDays")
                        .HasColumnType("int");

                    b.Property<int>("MinimumInactiveTime")
                        .HasColumnType("int");

                    b.Property<int>("PasswordExpirationDays")
                        .HasColumnType("int");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("bigint");

                    b.Property<string>("localization")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<byte[]>("newWebUIFiles")
                        .HasMaxLength(16777216)
                        .HasColumnType("longblob");

                    b.Property<int>("passwordChangeCount")
                        .HasColumnType("int");

                    b.Property<byte[]>("webUIFiles")
                        .HasMaxLength(16777216)
                        .HasColumnType("longblob");

                    b.Property<int>("webUIFilesFileCount")
                        .HasColumnType("int");

                    b.Property<int>("webUIFilesGroup")
                        .HasColumnType("int");

                    b.Property<int>("webUIFilesTotalSize")
                        .HasColumnType("int");

                    b.Property<long>("webUIFilesUpdatedAt")
                        .HasColumnType("bigint");

                    b.Property<int>("webUIFilesVersionId")
                        .HasColumnType("int");

                    b.Property<string>("webUIFilesVersionSubMajor")
                        .HasMaxLength(1024)
                        .HasColumnType("varchar(1024)")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<int>("webUILocalizationsVersionId")
                        .HasColumnType("int");

                    b.Property<string>("webUILocalizationsVersionSubMajor")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<string>("webUIMinimumApiRequirement")
                        .HasMaxLength(262144)
                        .HasColumnType("longtext")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<string>("webUIVersion")
                        .HasMaxLength(32)
                        .HasColumnType("varchar(32)")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<string>("webUIVersionDetails")
                        .HasMaxLength(32)
                        .HasColumnType("varchar(32)")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<string>("webUIVersionDetailsSubMajor")
                        .HasMaxLength(1024)
                        .HasColumnType("varchar(1024)")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<string>("webUIVersionDetailsUrl")
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)")
                        .HasAnnotation("MySql:CharSet", "utf8mb4");

                    b.Property<long>("webUIVersionDetailsUrlUpdatedAt")
                        .HasColumnType("bigint");

                    b.Property<long?>("webUIVersionDetailsVersionTotalSecondsUpdatedAt")
                        .HasColumnType("bigint");

                    b.Property<long>("webUIVersionDetailsVersionUpdatedAt")
                        .HasColumnType("bigint");

                    b.Property<long>("webUIVersionDetailsVersionUrlUpdatedAt")
                        .HasColumnType("bigint");

                    b.Property<long>("webUIVersionDetailsVersionUrlVersionTotalSecondsUpdatedAt")
                        .HasColumnType("bigint");

                    b.HasKey("Id");

                    b.HasIndex("AccessedAt");

                    b.HasIndex("CreatedAt");

                    b.HasIndex("UpdatedAt");

                    b.HasIndex("webUIFilesUpdatedAt");

                    b.HasIndex("webUIFilesVersionId");

                    b.HasIndex("webUILocalizationsVersionId");

                    b.HasIndex("webUIVersionDetailsUrlUpdatedAt");

                    b.HasIndex("webUIVersionDetailsVersionTotalSecondsUpdatedAt");

                    b.HasIndex("webUIVersionDetailsVersionUpdatedAt");

                    b.HasIndex("webUIVersionDetailsVersionUrlUpdatedAt");

                    b.HasIndex("webUIVersionDetailsVersionUrlVersionTotalSecondsUpdatedAt");

                    b.ToTable("security");
                });
#pragma warning restore 612, 618
        }
    }
}
