using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    partial class v0
    {
        /// <inheritdoc />
        private void BuildTargetModel_9D(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true)
                .HasAnnotation("ProductVersion", "9.0.0-preview.1.24081.5")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaAssetFile", b =>
                {
                    b.Property<int>("assetFileId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("assetFileId"));

                    b.Property<long>("assetId")
                        .HasColumnType("bigint");

                    b.Property<string>("fileName")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnType("varchar(512)");

                    b.Property<int>("mediaId")
                        .HasColumnType("int");

                    b.Property<int>("storageId")
                        .HasColumnType("int");

                    b.HasKey("assetFileId");

                    b.HasIndex("assetId");

                    b.HasIndex("mediaId");

                    b.HasIndex("storageId");

                    b.ToTable("dbaAssetFile", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaAssetLteRel", b =>
                {
                    b.Property<long>("assetId")
                        .HasColumnType("bigint");

                    b.Property<long>("assetLteId")
                        .HasColumnType("bigint");

                    b.Property<int>("assetVersion")
                        .HasColumnType("int");

                    b.HasKey("assetId");

                    b.HasIndex("assetLteId");

                    b.ToTable("dbaAssetLteRels", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaAssetLteTag", b =>
                {
                    b.Property<long>("assetLteId")
                        .HasColumnType("bigint");

                    b.Property<int>("tagLteId")
                        .HasColumnType("int");

                    b.HasKey("assetLteId", "tagLteId");

                    b.HasIndex("tagLteId");

                    b.ToTable("dbaAssetLteTag", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaCertificate", b =>
                {
                    b.Property<int>("certificateId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("certificateId"));

                    b.Property<string>("certificateDomain")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("varchar(1024)");

                    b.Property<string>("certificatePasswordHash")
                        .HasColumnType("longtext");

                    b.Property<string>("certificatePasswordSalt")
                        .HasColumnType("longtext");

                    b.Property<string>("certificatePath")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<int>("keyStorageId")
                        .HasColumnType("int");

                    b.Property<byte>("privateKeyEncryptionAlgorithm")
                        .HasColumnType("tinyint unsigned");

                    b.Property<byte[]>("privateKeyEncryptionAlgoritmParameters")
                        .HasColumnType("longblob");

                    b.Property<string>("privateKeyPath")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<byte[]>("privateKeyPreSharedKey")
                        .HasColumnType("longblob");

                    b.Property<int>("userId")
                        .HasColumnType("int");

                    b.HasKey("certificateId");

                    b.HasIndex("keyStorageId");

                    b.HasIndex("userId");

                    b.ToTable("dbaCertificate", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaFiber", b =>
                {
                    b.Property<int>("fiberId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("fiberId"));

                    b.Property<int>("appRoomId")
                        .HasColumnType("int");

                    b.Property<byte[]>("allowToRunAppsWithSecurityClassificationLevel")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue(new byte[] { 26 })
                        .HasColumnType("longblob");

                    b.Property<string>("fiberAddress")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("varchar(1024)");

                    b.Property<int>("fiberGeneration")
                        .HasColumnType("int");

                    b.Property<int>("fiberPort")
                        .HasColumnType("int");

                    b.Property<string>("fiberPrivateKey")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<string>("fiberPublicKey")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<int>("fiberRole")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue(20)
                        .HasColumnType("int");

                    b.Property<int>("hologramId")
                        .HasColumnType("int");

                    b.Property<int>("keyRingId")
                        .HasColumnType("int");

                    b.Property<long>("maxCPUTime")
                        .HasColumnType("bigint");

                    b.Property<long>("maxMemTime")
                        .HasColumnType("bigint");

                    b.Property<long>("maxWallClockTime")
                        .HasColumnType("bigint");

                    b.Property<string>("remoteRepositoryId")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    b.Property<string>("remoteRepositoryName")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    b.HasKey("fiberId");

                    b.HasIndex("hologramId");

                    b.HasIndex("keyRingId");

                    b.ToTable("dbaFiber", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaGroup", b =>
                {
                    b.Property<int>("groupId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("groupId"));

                    b.Property<string>("groupName")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("varchar(1024)");

                    b.HasKey("groupId");

                    b.ToTable("dbaGroup", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaGroupUserRel", b =>
                {
                    b.Property<int>("groupId")
                        .HasColumnType("int");

                    b.Property<int>("userId")
                        .HasColumnType("int");

                    b.HasKey("groupId", "userId");

                    b.HasIndex("userId");

                    b.ToTable("dbaGroupUserRel", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaHologram", b =>
                {
                    b.Property<int>("hologramId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("hologramId"));

                    b.Property<long>("dependencyTreeHash")
                        .HasColumnType("bigint");

                    b.Property<int>("helperContainerId")
                        .HasColumnType("int");

                    b.Property<int>("logTypeFlags")
                        .HasColumnType("int");

                    b.Property<int>("maxElementWidth")
                        .HasColumnType("int");

                    b.Property<int>("minElementWidth")
                        .HasColumnType("int");

                    b.Property<int>("reportingPeriodHours")
                        .HasColumnType("int");

                    b.Property<long>("runSlotSchedulerStateFromId")
                        .HasColumnType("bigint");

                    b.Property<long>("runSlotSchedulerStateToId")
                        .HasColumnType("bigint");

                    b.Property<int>("runSlotSiblingsToRun")
                        .HasColumnType("int");

                    b.Property<int>("runSlotSiblingsToRunConcurrently")
                        .HasColumnType("int");

                    b.Property<string>("runSlotSiblingsToRunContext")
                        .HasColumnType("longtext");

                    b.Property<byte[]>("runSlotSiblingsToRunLogTypeFlags")
                        .HasColumnType("longblob");

                    b.Property<string>("runSlotSiblingsToRunStartOutput")
                        .HasColumnType("longtext");

                    b.Property<string>("runSlotSiblingsToRunTransform")
                        .HasColumnType("longtext");

                    b.Property<string>("storageMappings")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("varchar(1024)");

                    b.HasKey("hologramId");

                    b.ToTable("dbaHologram", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaHologramDependingOnHologramRel", b =>
                {
                    b.Property<int>("dependeeHologramId")
                        .HasColumnType("int");

                    b.Property<int>("dependantHologramId")
                        .HasColumnType("int");

                    b.HasKey("dependeeHologramId", "dependantHologramId");

                    b.HasIndex("dependantHologramId");

                    b.HasIndex("dependeeHologramId");

                    b.ToTable("dbaHologramDependingOnHologramRel", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaHologramParameter", b =>
                {
                    b.Property<int>("hologramParameterId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("hologramParameterId"));

                    b.Property<int>("hologramId")
                        .HasColumnType("int");

                    b.Property<string>("parameterDefaultValue")
                        .IsRequired()
                        .HasMaxLength(16384)
                        .HasColumnType("varchar(16384)");

                    b.Property<string>("parameterFieldName")
                        .IsRequired()
                        .HasMaxLength(128)
                        .HasColumnType("varchar(128)");

                    b.Property<int>("parameterFlags")
                        .HasColumnType("int");

                    b.Property<string>("parameterValueFormat")
                        .IsRequired()
                        .HasMaxLength(128)
                        .HasColumnType("varchar(128)");

                    b.HasKey("hologramParameterId");

                    b.HasIndex("hologramId");

                    b.ToTable("dbaHologramParameter", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaKeyring", b =>
                {
                    b.Property<int>("keyringId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("keyringId"));

                    b.Property<int>("keyringMaxSecurityClassificationLevel")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue(0)
                        .HasColumnType("int");

                    b.Property<int>("keyringMinSecurityClassificationLevel")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue(255)
                        .HasColumnType("int");

                    b.Property<string>("keyringName")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    b.Property<int?>("keyringParentKeyRingId")
                        .HasColumnType("int");

                    b.HasKey("keyringId");

                    b.ToTable("dbaKeyring", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaKeyringLink", b =>
                {
                    b.Property<int>("keyRingId")
                        .HasColumnType("int");

                    b.Property<int>("keyRingParentKeyLinkId")
                        .HasColumnType("int");

                    b.HasKey("keyRingId");

                    b.HasIndex("keyRingParentKeyLinkId");

                    b.ToTable("dbaKeyringLinks", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaMedia", b =>
                {
                    b.Property<int>("mediaId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("mediaId"));

                    b.Property<string>("mediaAddress")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnType("varchar(512)");

                    b.Property<int>("mediaKind")
                        .HasColumnType("int");

                    b.Property<int>("mediaMaxQueue")
                        .HasColumnType("int");

                    b.Property<int>("mediaMaxWorkers")
                        .HasColumnType("int");

                    b.Property<int>("mediaPort")
                        .HasColumnType("int");

                    b.Property<int>("nestedMediaId")
                        .HasColumnType("int");

                    b.Property<string>("remoteRepositoryId")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    b.Property<string>("remoteRepositoryName")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    b.Property<int>("storageId")
                        .HasColumnType("int");

                    b.HasKey("mediaId");

                    b.HasIndex("nestedMediaId");

                    b.HasIndex("storageId");

                    b.ToTable("dbaMedia", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaMediaVfsFile", b =>
                {
                    b.Property<int>("mediaVfsFileId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("mediaVfsFileId"));

                    b.Property<int>("mediaId")
                        .HasColumnType("int");

                    b.Property<long>("relativeFileId")
                        .HasColumnType("bigint");

                    b.Property<long>("versionId")
                        .HasColumnType("bigint");

                    b.Property<long>("vfsFileId")
                        .HasColumnType("bigint");

                    b.Property<long>("vfsRelativeFileId")
                        .HasColumnType("bigint");

                    b.Property<long>("vfsVersionId")
                        .HasColumnType("bigint");

                    b.HasKey("mediaVfsFileId");

                    b.HasIndex("mediaId");

                    b.HasIndex("relativeFileId");

                    b.HasIndex("versionId");

                    b.ToTable("dbaMediaVfsFiles", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaParameterLteOptionValue", b =>
                {
                    b.Property<int>("hologramParameterLteOptionValueId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("hologramParameterLteOptionValueId"));

                    b.Property<int>("hologramId")
                        .HasColumnType("int");

                    b.Property<int>("hologramParameterId")
                        .HasColumnType("int");

                    b.Property<string>("parameterLteOptionValue")
                        .IsRequired()
                        .HasMaxLength(255)
                        .HasColumnType("varchar(255)");

                    b.HasKey("hologramParameterLteOptionValueId");

                    b.HasIndex("hologramId");

                    b.HasIndex("hologramParameterId");

                    b.ToTable("dbaParameterLteOptionValues", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaPhotonTriggers", b =>
                {
                    b.Property<int>("photonTriggerId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("photonTriggerId"));

                    b.Property<bool>("collapseMultiple")
                        .HasColumnType("tinyint(1)");

                    b.Property<int>("hologramId")
                        .HasColumnType("int");

                    b.Property<int>("photonTriggerFlags")
                        .HasColumnType("int");

                    b.Property<int>("triggerTransform")
                        .HasColumnType("int");

                    b.HasKey("photonTriggerId");

                    b.HasIndex("hologramId");

                    b.ToTable("dbaPhotonTriggers", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaPort", b =>
                {
                    b.Property<int>("portId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("portId"));

                    b.Property<string>("description")
                        .IsRequired()
                        .HasMaxLength(255)
                        .HasColumnType("varchar(255)");

                    b.Property<long>("jarExernalFilesStorageId")
                        .HasColumnType("int");

                    b.Property<long>("jarMaterializedStorageId")
                        .HasColumnType("int");

                    b.Property<long>("jarStorageId")
                        .HasColumnType("int");

                    b.Property<int>("photonSamplingTime")
                        .HasColumnType("int");

                    b.Property<string>("photonName")
                        .IsRequired()
                        .HasMaxLength(255)
                        .HasColumnType("varchar(255)");

                    b.Property<byte[]>("photonState")
                        .IsRequired()
                        .HasColumnType("longblob");

                    b.Property<string>("relativePath")
                        .IsRequired()
                        .HasMaxLength(255)
                        .HasColumnType("varchar(255)");

                    b.HasKey("portId");

                    b.HasIndex("jarExernalFilesStorageId");

                    b.HasIndex("jarMaterializedStorageId");

                    b.HasIndex("jarStorageId");

                    b.ToTable("dbaPort", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaRuntimeData", b =>
                {
                    b.Property<int>("runtimeDataId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("runtimeDataId"));

                    b.Property<int>("hologramId")
                        .HasColumnType("int");

                    b.Property<short>("logVersion")
                        .HasColumnType("smallint");

                    b.Property<string>("parameters")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<string>("parametersFlatJsonFields")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<byte[]>("photonState")
                        .IsRequired()
                        .HasColumnType("longblob");

                    b.Property<byte[]>("runtimeStateData")
                        .IsRequired()
                        .HasColumnType("longblob");

                    b.Property<long>("runtimeTimeEnd")
                        .HasColumnType("bigint");

                    b.Property<long>("runtimeTimeStart")
                        .HasColumnType("bigint");

                    b.HasKey("runtimeDataId");

                    b.HasIndex("hologramId");

                    b.ToTable("dbaRuntimeData", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaRuntimeState", b =>
                {
                    b.Property<long>("runtimeStateId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<long>("runtimeStateId"));

                    b.Property<short>("logVersion")
                        .HasColumnType("smallint");

                    b.Property<int>("recordedState")
                        .HasColumnType("int");

                    b.Property<int>("recoveryAction")
                        .HasColumnType("int");

                    b.Property<byte[]>("rtStateData")
                        .HasColumnType("longblob");

                    b.Property<string>("rtStateDataFlatJsonFields")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<int>("runtimeDataId")
                        .HasColumnType("int");

                    b.Property<int>("runtimeRefreshTime")
                        .HasColumnType("int");

                    b.Property<long>("stateHash")
                        .HasColumnType("bigint");

                    b.Property<int>("triggerTransform")
                        .HasColumnType("int");

                    b.HasKey("runtimeStateId");

                    b.HasIndex("runtimeDataId");

                    b.ToTable("dbaRuntimeState", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaRuntimeStateData", b =>
                {
                    b.Property<long>("runtimeStateDataId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<long>("runtimeStateDataId"));

                    b.Property<byte[]>("fiberRuntimeStateData")
                        .IsRequired()
                        .HasColumnType("longblob");

                    b.Property<int>("fiberRuntimeStateDataEncoding")
                        .HasColumnType("int");

                    b.Property<long>("runtimeStateId")
                        .HasColumnType("bigint");

                    b.HasKey("runtimeStateDataId");

                    b.HasIndex("runtimeStateId");

                    b.ToTable("dbaRuntimeStateData", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaSegment", b =>
                {
                    b.Property<int>("segmentId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("segmentId"));

                    b.Property<int>("keyringId")
                        .HasColumnType("int");

                    b.Property<int>("localRoleFlags")
                        .HasColumnType("int");

                    b.Property<int>("mediaId")
                        .HasColumnType("int");

                    b.Property<string>("name")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<string>("segmentGroupName")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.HasKey("segmentId");

                    b.HasIndex("keyringId");

                    b.HasIndex("mediaId");

                    b.ToTable("dbaSegment", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaStorage", b =>
                {
                    b.Property<int>("storageId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("storageId"));

                    b.Property<int>("storageMaxWorkers")
                        .HasColumnType("int");

                    b.Property<int>("storageMinWorkers")
                        .HasColumnType("int");

                    b.Property<string>("storagePath")
                        .IsRequired()
                        .HasMaxLength(4096)
                        .HasColumnType("varchar(4096)");

                    b.Property<int>("storageTypeId")
                        .HasColumnType("int");

                    b.HasKey("storageId");

                    b.HasIndex("storageTypeId");

                    b.ToTable("dbaStorage", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaTrackedFileChange", b =>
                {
                    b.Property<int>("trackedFileChangeId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("trackedFileChangeId"));

                    b.Property<DateTime>("changeDetected")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("changeType")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<byte[]>("fileData")
                        .HasColumnType("longblob");

                    b.Property<int?>("fileId")
                        .HasColumnType("int");

                    b.Property<string>("filePath")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<string>("hashAlgorithmName")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<string>("hashAlgorithmOIDString")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<DateTime>("lastChecked")
                        .HasColumnType("datetime(6)");

                    b.Property<int?>("memFileLength")
                        .HasColumnType("int");

                    b.Property<long?>("originalFileSize")
                        .HasColumnType("bigint");

                    b.Property<string>("signedFileHash")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<int>("storageId")
                        .HasColumnType("int");

                    b.HasKey("trackedFileChangeId");

                    b.HasIndex("fileId");

                    b.HasIndex("storageId");

                    b.ToTable("dbaTrackedFileChanges", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaUser", b =>
                {
                    b.Property<int>("userId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("userId"));

                    b.Property<bool>("isUndeletable")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("userEmail")
                        .IsRequired()
                        .HasMaxLength(128)
                        .HasColumnType("varchar(128)");

                    b.Property<int>("userFirstLogon")
                        .HasColumnType("int");

                    b.Property<string>("userFullName")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    b.Property<int>("userLastActive")
                        .HasColumnType("int");

                    b.Property<int>("userLastLogon")
                        .HasColumnType("int");

                    b.Property<string>("userName")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    b.Property<string>("userPasswordHash")
                        .IsRequired()
                        .HasMaxLength(64)
                        .HasColumnType("varchar(64)");

                    b.Property<string>("userPasswordSalt")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("varchar(32)");

                    b.Property<string>("username_normalized")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    b.HasKey("userId");

                    b.HasIndex("isUndeletable");

                    b.ToTable("dbaUsers", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaUsersNotifier", b =>
                {
                    b.Property<int>("notifierId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("notifierId"));

                    b.Property<string>("notifierAddress")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    b.Property<int>("notifierKind")
                        .HasColumnType("int");

                    b.Property<string>("notifierPreferences")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("varchar(256)");

                    b.Property<int>("userId")
                        .HasColumnType("int");

                    b.HasKey("notifierId");

                    b.HasIndex("userId");

                    b.ToTable("dbaUsersNotifiers", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaVirtualPort", b =>
                {
                    b.Property<int>("virtualPortId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("virtualPortId"));

                    b.Property<bool>("hologramFailed")
                        .HasColumnType("tinyint(1)");

                    b.Property<int>("hologramId")
                        .HasColumnType("int");

                    b.Property<int>("nestedPortId")
                        .HasColumnType("int");

                    b.Property<long>("pendingHologramId")
                        .HasColumnType("bigint");

                    b.Property<int>("virtualPortDebuggerAttachPort")
                        .HasColumnType("int");

                    b.Property<long>("virtualPortDebuggerPendingPhotonId")
                        .HasColumnType("bigint");

                    b.Property<int>("virtualPortHostBridging")
                        .HasColumnType("int");

                    b.Property<string>("virtualPortName")
                        .IsRequired()
                        .HasMaxLength(255)
                        .HasColumnType("varchar(255)");

                    b.Property<int>("virtualPortRestartTimeout")
                        .HasColumnType("int");

                    b.HasKey("virtualPortId");

                    b.HasIndex("hologramId");

                    b.HasIndex("nestedPortId");

                    b.ToTable("dbaVirtualPort", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaAssetFile", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaAsset", null)
                        .WithMany()
                        .HasForeignKey("assetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaMedia", null)
                        .WithMany()
                        .HasForeignKey("mediaId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaStorage", null)
                        .WithMany()
                        .HasForeignKey("storageId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaAssetLteRel", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaAssetLte", null)
                        .WithMany()
                        .HasForeignKey("assetLteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaAssetLteTag", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaAssetLte", null)
                        .WithMany()
                        .HasForeignKey("assetLteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaTag", null)
                        .WithMany()
                        .HasForeignKey("tagLteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaCertificate", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaStorage", null)
                        .WithMany()
                        .HasForeignKey("keyStorageId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaUser", null)
                        .WithMany()
                        .HasForeignKey("userId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaFiber", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaHologram", null)
                        .WithMany()
                        .HasForeignKey("hologramId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaKeyring", null)
                        .WithMany()
                        .HasForeignKey("keyRingId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaGroupUserRel", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaGroup", null)
                        .WithMany()
                        .HasForeignKey("groupId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaUser", null)
                        .WithMany()
                        .HasForeignKey("userId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaHologramDependingOnHologramRel", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaHologram", null)
                        .WithMany()
                        .HasForeignKey("dependantHologramId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaHologram", null)
                        .WithMany()
                        .HasForeignKey("dependeeHologramId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaHologramParameter", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaHologram", null)
                        .WithMany()
                        .HasForeignKey("hologramId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaMedia", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaMediaNested", "mediaNested")
                        .WithMany()
                        .HasForeignKey("nestedMediaId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaStorage", "storage")
                        .WithMany()
                        .HasForeignKey("storageId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("mediaNested");

                    b.Navigation("storage");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaMediaVfsFile", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaMedia", null)
                        .WithMany()
                        .HasForeignKey("mediaId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaMediaVfsFileVersions", null)
                        .WithMany()
                        .HasForeignKey("relativeFileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaMediaVersions", null)
                        .WithMany()
                        .HasForeignKey("versionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaParameterLteOptionValue", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaHologram", null)
                        .WithMany()
                        .HasForeignKey("hologramId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaHologramParameter", null)
                        .WithMany()
                        .HasForeignKey("hologramParameterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaPhotonTriggers", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaHologram", null)
                        .WithMany()
                        .HasForeignKey("hologramId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaPort", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaStorage", "jarExecutableFilesStorage")
                        .WithMany()
                        .HasForeignKey("jarExernalFilesStorageId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaStorage", "jarMaterializedFilesStorage")
                        .WithMany()
                        .HasForeignKey("jarMaterializedStorageId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaStorage", "jarStorage")
                        .WithMany()
                        .HasForeignKey("jarStorageId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("jarExecutableFilesStorage");

                    b.Navigation("jarMaterializedFilesStorage");

                    b.Navigation("jarStorage");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaRuntimeData", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaHologram", null)
                        .WithMany()
                        .HasForeignKey("hologramId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaRuntimeState", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaRuntimeData", null)
                        .WithMany()
                        .HasForeignKey("runtimeDataId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaRuntimeStateData", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaRuntimeState", null)
                        .WithMany()
                        .HasForeignKey("runtimeStateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaSegment", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaKeyring", "keyring")
                        .WithMany()
                        .HasForeignKey("keyringId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaMedia", "media")
                        .WithMany()
                        .HasForeignKey("mediaId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("keyring");

                    b.Navigation("media");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaStorage", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaStorageType", "storageType")
                        .WithMany()
                        .HasForeignKey("storageTypeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("storageType");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaTrackedFileChange", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaStorageFile", "storageFile")
                        .WithMany()
                        .HasForeignKey("fileId");

                    b.HasOne("Welbelio.Glow.Base.Entities.dbaStorage", "storageSource")
                        .WithMany()
                        .HasForeignKey("storageId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("storageFile");

                    b.Navigation("storageSource");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaUsersNotifier", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaUser", null)
                        .WithMany()
                        .HasForeignKey("userId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.dbaVirtualPort", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.dbaHologram", null)
                        .WithMany()
                        .HasForeignKey("hologramId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
#pragma warning restore 612, 618
        }
    }
}
