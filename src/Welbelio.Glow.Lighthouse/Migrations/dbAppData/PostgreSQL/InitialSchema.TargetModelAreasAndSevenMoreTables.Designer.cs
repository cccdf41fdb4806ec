using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    partial class InitialSchema
    {
        /// <inheritdoc />
        private void BuildTargetModel_12D(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("Relational:MaxIdentifierLength", 63);

            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            modelBuilder.Entity("cloudGlow_Entities.Base.Area", b =>
                {
                    b.Property<int>("AreaID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<int>("AreaID"));

                    b.Property<long>("AccountID")
                        .HasColumnType("bigint");

                    b.Property<long>("CreationDate")
                        .HasColumnType("bigint");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("character varying(4096)");

                    b.Property<long>("ModificationDate")
                        .HasColumnType("bigint");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("character varying(1024)");

                    b.HasKey("AreaID");

                    b.ToTable("Areas");
                });

            modelBuilder.Entity("cloudGlow_Entities.Base.AuthToken", b =>
                {
                    b.Property<byte[]>("Token")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bytea");

                    b.Property<long>("AccountID")
                        .HasColumnType("bigint");

                    b.Property<long>("CreationDate")
                        .HasColumnType("bigint");

                    b.Property<string>("Description")
                        .HasColumnType("character varying(4096)");

                    b.Property<long>("ExpirationDate")
                        .HasColumnType("bigint");

                    b.Property<string>("IPv4")
                        .HasColumnType("character varying(4096)");

                    b.Property<string>("IPv6")
                        .HasColumnType("character varying(4096)");

                    b.Property<DateTime?>("LastUsedTime")
                        .HasColumnType("timestamp with time zone");

                    b.Property<long>("ModificationDate")
                        .HasColumnType("bigint");

                    b.Property<int>("UsageCount")
                        .HasColumnType("integer");

                    b.Property<bool>("ValidForeverMarker")
                        .HasColumnType("boolean");

                    b.HasKey("Token");

                    b.HasAlternateKey("AccountID", "Token");

                    b.ToTable("AuthTokens");
                });

            modelBuilder.Entity("cloudGlow_Entities.Base.AuthTokenAccountPermission", b =>
                {
                    b.Property<long>("AccountID")
                        .HasColumnType("bigint");

                    b.Property<byte[]>("Token")
                        .HasColumnType("bytea");

                    b.Property<bool>("Allow_AccountAreaAssociation")
                        .HasColumnType("boolean");

                    b.Property<bool>("Allow_AccountAreaDisassociation")
                        .HasColumnType("boolean");

                    b.Property<bool>("Allow_AccountPermissionAssociation")
                        .HasColumnType("boolean");

                    b.Property<bool>("Allow_AccountPermissionDisassociation")
                        .HasColumnType("boolean");

                    b.Property<int>("Allow_ExtendAuthTokenLifetime")
                        .HasColumnType("integer");

                    b.Property<bool>("Allow_LimitedAuthTokenGeneration")
                        .HasColumnType("boolean");

                    b.HasKey("AccountID", "Token");

                    b.HasIndex("AccountID", "Token");

                    b.ToTable("tblAuthTokensAccountPermissions");
                });

            modelBuilder.Entity("cloudGlow_Entities.Base.AuthTokenAccountPermissionAvailableApiGroup", b =>
                {
                    b.Property<long>("AccountID")
                        .HasColumnType("bigint");

                    b.Property<byte[]>("Token")
                        .HasColumnType("bytea");

                    b.Property<int>("ApiGroupID")
                        .HasColumnType("integer");

                    b.HasKey("AccountID", "Token", "ApiGroupID");

                    b.HasIndex("AccountID", "Token");

                    b.HasIndex("ApiGroupID");

                    b.ToTable("tblAuthTokensAccountPermissionsAvailableApiGroups");
                });

            modelBuilder.Entity("cloudGlow_Entities.Base.AuthTokenAccountPermissionAvailableArea", b =>
                {
                    b.Property<long>("AccountID")
                        .HasColumnType("bigint");

                    b.Property<byte[]>("Token")
                        .HasColumnType("bytea");

                    b.Property<int>("AreaID")
                        .HasColumnType("integer");

                    b.HasKey("AccountID", "Token", "AreaID");

                    b.HasIndex("AccountID", "Token");

                    b.HasIndex("AreaID");

                    b.ToTable("AuthTokensAccountPermissionsAvailableAreas");
                });

            modelBuilder.Entity("cloudGlow_Entities.Base.AuthTokenAccountPermissionAvailableStatementCollection", b =>
                {
                    b.Property<long>("AccountID")
                        .HasColumnType("bigint");

                    b.Property<byte[]>("Token")
                        .HasColumnType("bytea");

                    b.Property<int>("StatementCollectionID")
                        .HasColumnType("integer");

                    b.HasKey("AccountID", "Token", "StatementCollectionID");

                    b.HasIndex("AccountID", "Token");

                    b.HasIndex("StatementCollectionID");

                    b.ToTable("tblAuthTokensAccountPermissionsAvailableStatementCollections");
                });

            modelBuilder.Entity("cloudGlow_Entities.Base.Certificate", b =>
                {
                    b.Property<int>("CertificateID")
                        .HasColumnType("integer");

                    b.Property<long>("AccountID")
                        .HasColumnType("bigint");

                    b.Property<long>("CreationDate")
                        .HasColumnType("bigint");

                    b.Property<long>("LastUsed")
                        .HasColumnType("bigint");

                    b.Property<long>("ModificationDate")
                        .HasColumnType("bigint");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("character varying(256)");

                    b.Property<long>("RenewalDate")
                        .HasColumnType("bigint");

                    b.HasKey("CertificateID");

                    b.ToTable("Certificates");
                });

            modelBuilder.Entity("cloudGlow_Entities.Base.Folder", b =>
                {
                    b.Property<long>("FolderID")
                        .HasColumnType("bigint");

                    b.Property<long>("AccountID")
                        .HasColumnType("bigint");

                    b.Property<string>("Content")
                        .HasColumnType("character varying(262144)");

                    b.Property<long>("CreationDate")
                        .HasColumnType("bigint");

                    b.Property<string>("FolderType")
                        .IsRequired()
                        .HasColumnType("character varying(256)");

                    b.Property<bool>("InternalMarker")
                        .HasColumnType("boolean");

                    b.Property<long>("ModificationDate")
                        .HasColumnType("bigint");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("character varying(1024)");

                    b.Property<long?>("ParentFolderID")
                        .HasColumnType("bigint");

                    b.Property<long?>("RootFolderID")
                        .HasColumnType("bigint");

                    b.Property<long>("StorageAmountUsed")
                        .HasColumnType("bigint");

                    b.HasKey("FolderID");

                    b.ToTable("Folders");
                });
#pragma warning restore 612, 618
        }
    }
}
