using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_43(MigrationBuilder migrationBuilder)
        {
            // Up creates every table in one pass. Each table defaults to utf8mb4, and columns
            // marked ascii override that default, so they store one byte per character instead of
            // up to four. Identity columns become AUTO_INCREMENT, so the server assigns the id on
            // insert and callers leave it unset.
            migrationBuilder.CreateTable(
                name: "dbaAssetFile",
                columns: table => new
                {
                    assetFileId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    assetId = table.Column<long>(type: "bigint", nullable: false),
                    storageId = table.Column<int>(type: "int", nullable: false),
                    mediaId = table.Column<int>(type: "int", nullable: false),
                    fileName = table.Column<string>(type: "varchar(512)", maxLength: 512, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaAssetFile", x => x.assetFileId);
                    // All three foreign keys here cascade. Deleting the asset, the media or the
                    // storage that a file row names also deletes that file row.
                    table.ForeignKey(
                        name: "FK_dbaAssetFile_dbaAsset_assetId",
                        column: x => x.assetId,
                        principalTable: "dbaAsset",
                        principalColumn: "assetId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_dbaAssetFile_dbaMedia_mediaId",
                        column: x => x.mediaId,
                        principalTable: "dbaMedia",
                        principalColumn: "mediaId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_dbaAssetFile_dbaStorage_storageId",
                        column: x => x.storageId,
                        principalTable: "dbaStorage",
                        principalColumn: "storageId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaAssetLteRels",
                columns: table => new
                {
                    assetId = table.Column<long>(type: "bigint", nullable: false),
                    assetLteId = table.Column<long>(type: "bigint", nullable: false),
                    assetVersion = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key is assetId alone, so an asset has at most one row here, and
                    // therefore one assetLteId and one assetVersion. A second insert for the same
                    // asset fails; it does not add another link.
                    table.PrimaryKey("PK_dbaAssetLteRels", x => x.assetId);
                    table.ForeignKey(
                        name: "FK_dbaAssetLteRels_dbaAssetLte_assetLteId",
                        column: x => x.assetLteId,
                        principalTable: "dbaAssetLte",
                        principalColumn: "assetLteId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaAssetLteTag",
                columns: table => new
                {
                    assetLteId = table.Column<long>(type: "bigint", nullable: false),
                    tagLteId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Under this composite key, a given asset and tag pair can be stored only
                    // once, while one tag may link to many assets and one asset to many tags.
                    // InnoDB needs an index led by tagLteId for its foreign key. Because tagLteId
                    // is not the first column of this key, InnoDB builds that index itself.
                    table.PrimaryKey("PK_dbaAssetLteTag", x => new { x.assetLteId, x.tagLteId });
                    table.ForeignKey(
                        name: "FK_dbaAssetLteTag_dbaAssetLte_assetLteId",
                        column: x => x.assetLteId,
                        principalTable: "dbaAssetLte",
                        principalColumn: "assetLteId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_dbaAssetLteTag_dbaTagLte_tagLteId",
                        column: x => x.tagLteId,
                        principalTable: "dbaTagLte",
                        principalColumn: "tagLteId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // The password hash and salt, the pre-shared key and the algorithm parameters are
            // nullable, so a certificate can be stored without them. privateKeyEncryptionAlgorithm
            // is required and, as tinyint unsigned, holds 0 to 255.
            migrationBuilder.CreateTable(
                name: "dbaCertificate",
                columns: table => new
                {
                    certificateId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    userId = table.Column<int>(type: "int", nullable: false),
                    certificatePath = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    keyStorageId = table.Column<int>(type: "int", nullable: false),
                    privateKeyPath = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    privateKeyPreSharedKey = table.Column<byte[]>(type: "longblob", nullable: true),
                    privateKeyEncryptionAlgorithm = table.Column<byte>(type: "tinyint unsigned", nullable: false),
                    privateKeyEncryptionAlgoritmParameters = table.Column<byte[]>(type: "longblob", nullable: true),
                    certificatePasswordHash = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    certificatePasswordSalt = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    certificateDomain = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaCertificate", x => x.certificateId);
                    // Deleting the storage row named by keyStorageId deletes this certificate as
                    // well.
                    table.ForeignKey(
                        name: "FK_dbaCertificate_dbaStorage_keyStorageId",
                        column: x => x.keyStorageId,
                        principalTable: "dbaStorage",
                        principalColumn: "storageId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the owning user deletes the user's certificates.
                    table.ForeignKey(
                        name: "FK_dbaCertificate_dbaUsers_userId",
                        column: x => x.userId,
                        principalTable: "dbaUsers",
                        principalColumn: "userId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaFiber",
                columns: table => new
                {
                    fiberId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    fiberRole = table.Column<int>(type: "int", nullable: false, defaultValue: 20),
                    allowToRunAppsWithSecurityClassificationLevel = table.Column<byte[]>(type: "longblob", nullable: false, defaultValue: new byte[] { 26 }),
                    remoteRepositoryName = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    remoteRepositoryId = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    hologramId = table.Column<int>(type: "int", nullable: false),
                    keyRingId = table.Column<int>(type: "int", nullable: false),
                    fiberPublicKey = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    fiberPrivateKey = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    maxCPUTime = table.Column<long>(type: "bigint", nullable: false),
                    maxWallClockTime = table.Column<long>(type: "bigint", nullable: false),
                    maxMemTime = table.Column<long>(type: "bigint", nullable: false),
                    appRoomId = table.Column<int>(type: "int", nullable: false),
                    fiberAddress = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    fiberPort = table.Column<int>(type: "int", nullable: false),
                    fiberGeneration = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaFiber", x => x.fiberId);
                    // A fiber row is deleted when its hologram is deleted or when its keyring is
                    // deleted.
                    table.ForeignKey(
                        name: "FK_dbaFiber_dbaHologram_hologramId",
                        column: x => x.hologramId,
                        principalTable: "dbaHologram",
                        principalColumn: "hologramId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_dbaFiber_dbaKeyring_keyRingId",
                        column: x => x.keyRingId,
                        principalTable: "dbaKeyring",
                        principalColumn: "keyringId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaGroup",
                columns: table => new
                {
                    groupId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    groupName = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaGroup", x => x.groupId);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaGroupUserRel",
                columns: table => new
                {
                    groupId = table.Column<int>(type: "int", nullable: false),
                    userId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Under this composite key, a user can be in a given group only once. Lookups
                    // by group use the key, and InnoDB adds its own index for userId because that
                    // column is not the key's first column.
                    table.PrimaryKey("PK_dbaGroupUserRel", x => new { x.groupId, x.userId });
                    table.ForeignKey(
                        name: "FK_dbaGroupUserRel_dbaGroup_groupId",
                        column: x => x.groupId,
                        principalTable: "dbaGroup",
                        principalColumn: "groupId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a user removes the user from every group, and deleting a group
                    // removes all its memberships.
                    table.ForeignKey(
                        name: "FK_dbaGroupUserRel_dbaUsers_userId",
                        column: x => x.userId,
                        principalTable: "dbaUsers",
                        principalColumn: "userId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Deleting one hologram starts the longest cascade chain here. It removes the
            // hologram's fibers, parameters and their option values, triggers, virtual ports,
            // dependency rows and runtime data. Through the runtime data it also removes the
            // runtime states and their state data.
            migrationBuilder.CreateTable(
                name: "dbaHologram",
                columns: table => new
                {
                    hologramId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    dependencyTreeHash = table.Column<long>(type: "bigint", nullable: false),
                    runSlotSiblingsToRun = table.Column<int>(type: "int", nullable: false),
                    runSlotSiblingsToRunConcurrently = table.Column<int>(type: "int", nullable: false),
                    runSlotSchedulerStateFromId = table.Column<long>(type: "bigint", nullable: false),
                    runSlotSchedulerStateToId = table.Column<long>(type: "bigint", nullable: false),
                    runSlotSiblingsToRunLogTypeFlags = table.Column<byte[]>(type: "longblob", nullable: false),
                    runSlotSiblingsToRunStartOutput = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    runSlotSiblingsToRunTransform = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    runSlotSiblingsToRunContext = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    minElementWidth = table.Column<int>(type: "int", nullable: false),
                    maxElementWidth = table.Column<int>(type: "int", nullable: false),
                    reportingPeriodHours = table.Column<int>(type: "int", nullable: false),
                    helperContainerId = table.Column<int>(type: "int", nullable: false),
                    logTypeFlags = table.Column<int>(type: "int", nullable: false),
                    storageMappings = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaHologram", x => x.hologramId);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaHologramDependingOnHologramRel",
                columns: table => new
                {
                    dependeeHologramId = table.Column<int>(type: "int", nullable: false),
                    dependantHologramId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key lets a given dependee and dependant pair appear only once. A row
                    // whose two ids are equal is accepted, because the key forbids only a repeated
                    // pair.
                    table.PrimaryKey("PK_dbaHologramDependingOnHologramRel", x => new { x.dependeeHologramId, x.dependantHologramId });
                    // This constraint name is cut to 63 characters and ends in "~" to fit MySQL's
                    // 64-character identifier limit. A later migration that drops or renames this
                    // constraint must use the shortened name. Both foreign keys cascade, so
                    // deleting a hologram removes every row where it appears on either side.
                    table.ForeignKey(
                        name: "FK_dbaHologramDependingOnHologramRel_dbaHologram_dependantHolo~",
                        column: x => x.dependantHologramId,
                        principalTable: "dbaHologram",
                        principalColumn: "hologramId",
                        onDelete: ReferentialAction.Cascade);
                    // This name is shortened the same way. Keep the "~" form when referring to it.
                    table.ForeignKey(
                        name: "FK_dbaHologramDependingOnHologramRel_dbaHologram_dependeeHolog~",
                        column: x => x.dependeeHologramId,
                        principalTable: "dbaHologram",
                        principalColumn: "hologramId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // parameterFieldName and parameterValueFormat are ascii, so each takes at most 128
            // bytes. parameterDefaultValue is utf8mb4, so a character there can need up to four
            // bytes.
            migrationBuilder.CreateTable(
                name: "dbaHologramParameter",
                columns: table => new
                {
                    hologramParameterId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    hologramId = table.Column<int>(type: "int", nullable: false),
                    parameterFieldName = table.Column<string>(type: "varchar(128)", maxLength: 128, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    parameterDefaultValue = table.Column<string>(type: "varchar(16384)", maxLength: 16384, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    parameterValueFormat = table.Column<string>(type: "varchar(128)", maxLength: 128, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    parameterFlags = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaHologramParameter", x => x.hologramParameterId);
                    // Deleting a hologram deletes its parameters. That in turn deletes the option
                    // values that hang off those parameters.
                    table.ForeignKey(
                        name: "FK_dbaHologramParameter_dbaHologram_hologramId",
                        column: x => x.hologramId,
                        principalTable: "dbaHologram",
                        principalColumn: "hologramId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // keyringParentKeyRingId is nullable and has no foreign key in this table. The
            // database therefore does not check that the parent keyring exists, and null is
            // accepted.
            migrationBuilder.CreateTable(
                name: "dbaKeyring",
                columns: table => new
                {
                    keyringId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    keyringParentKeyRingId = table.Column<int>(type: "int", nullable: true),
                    keyringName = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    keyringMaxSecurityClassificationLevel = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    keyringMinSecurityClassificationLevel = table.Column<int>(type: "int", nullable: false, defaultValue: 255)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaKeyring", x => x.keyringId);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaKeyringLinks",
                columns: table => new
                {
                    keyRingId = table.Column<int>(type: "int", nullable: false),
                    keyRingParentKeyLinkId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key is keyRingId alone, so there is at most one link row per keyring.
                    // Only the parent column is checked against dbaKeyring; keyRingId itself is
                    // not.
                    table.PrimaryKey("PK_dbaKeyringLinks", x => x.keyRingId);
                    // Deleting a parent keyring deletes every link row that points at it.
                    table.ForeignKey(
                        name: "FK_dbaKeyringLinks_dbaKeyring_keyRingParentKeyLinkId",
                        column: x => x.keyRingParentKeyLinkId,
                        principalTable: "dbaKeyring",
                        principalColumn: "keyringId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaMedia",
                columns: table => new
                {
                    mediaId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    storageId = table.Column<int>(type: "int", nullable: false),
                    nestedMediaId = table.Column<int>(type: "int", nullable: false),
                    mediaMaxWorkers = table.Column<int>(type: "int", nullable: false),
                    mediaMaxQueue = table.Column<int>(type: "int", nullable: false),
                    remoteRepositoryName = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    remoteRepositoryId = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    mediaKind = table.Column<int>(type: "int", nullable: false),
                    mediaPort = table.Column<int>(type: "int", nullable: false),
                    mediaAddress = table.Column<string>(type: "varchar(512)", maxLength: 512, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaMedia", x => x.mediaId);
                    // No delete action is given, so MySQL refuses to delete a media row while
                    // another media row names it in nestedMediaId. Because nestedMediaId is not
                    // nullable, each inserted row must name a media row that already exists.
                    table.ForeignKey(
                        name: "FK_dbaMedia_dbaMedia_nestedMediaId",
                        column: x => x.nestedMediaId,
                        principalTable: "dbaMedia",
                        principalColumn: "mediaId");
                    // Deleting a storage deletes its media rows. Through the media, it also
                    // deletes their asset files, segments and vfs file rows.
                    table.ForeignKey(
                        name: "FK_dbaMedia_dbaStorage_storageId",
                        column: x => x.storageId,
                        principalTable: "dbaStorage",
                        principalColumn: "storageId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Only mediaId, versionId and relativeFileId carry foreign keys. vfsVersionId,
            // vfsFileId and vfsRelativeFileId are not checked against any table.
            migrationBuilder.CreateTable(
                name: "dbaMediaVfsFiles",
                columns: table => new
                {
                    mediaVfsFileId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    mediaId = table.Column<int>(type: "int", nullable: false),
                    versionId = table.Column<long>(type: "bigint", nullable: false),
                    relativeFileId = table.Column<long>(type: "bigint", nullable: false),
                    vfsVersionId = table.Column<long>(type: "bigint", nullable: false),
                    vfsFileId = table.Column<long>(type: "bigint", nullable: false),
                    vfsRelativeFileId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaMediaVfsFiles", x => x.mediaVfsFileId);
                    // Deleting the media, the media version or the file version that a row names
                    // deletes that row.
                    table.ForeignKey(
                        name: "FK_dbaMediaVfsFiles_dbaMediaVfsFileVersions_relativeFileId",
                        column: x => x.relativeFileId,
                        principalTable: "dbaMediaVfsFileVersions",
                        principalColumn: "VfsFileVersionId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_dbaMediaVfsFiles_dbaMediaVersions_versionId",
                        column: x => x.versionId,
                        principalTable: "dbaMediaVersions",
                        principalColumn: "mediaVersionId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_dbaMediaVfsFiles_dbaMedia_mediaId",
                        column: x => x.mediaId,
                        principalTable: "dbaMedia",
                        principalColumn: "mediaId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaParameterLteOptionValues",
                columns: table => new
                {
                    hologramParameterLteOptionValueId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    hologramId = table.Column<int>(type: "int", nullable: false),
                    hologramParameterId = table.Column<int>(type: "int", nullable: false),
                    parameterLteOptionValue = table.Column<string>(type: "varchar(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "ascii")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaParameterLteOptionValues", x => x.hologramParameterLteOptionValueId);
                    // Rows here can be reached by two cascade paths: directly from the hologram,
                    // and through the hologram parameter. Deleting either one removes them. The
                    // database does not check that hologramId matches the parameter's own
                    // hologramId.
                    table.ForeignKey(
                        name: "FK_dbaParameterLteOptionValues_dbaHologram_hologramId",
                        column: x => x.hologramId,
                        principalTable: "dbaHologram",
                        principalColumn: "hologramId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_dbaParameterLteOptionValues_dbaHologramParameter_hologramPa~",
                        column: x => x.hologramParameterId,
                        principalTable: "dbaHologramParameter",
                        principalColumn: "hologramParameterId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Triggers have no owner other than their hologram, and they are deleted with it.
            migrationBuilder.CreateTable(
                name: "dbaPhotonTriggers",
                columns: table => new
                {
                    photonTriggerId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    hologramId = table.Column<int>(type: "int", nullable: false),
                    photonTriggerFlags = table.Column<int>(type: "int", nullable: false),
                    collapseMultiple = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    triggerTransform = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaPhotonTriggers", x => x.photonTriggerId);
                    table.ForeignKey(
                        name: "FK_dbaPhotonTriggers_dbaHologram_hologramId",
                        column: x => x.hologramId,
                        principalTable: "dbaHologram",
                        principalColumn: "hologramId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // photonName, description and relativePath are ascii, so each takes at most 255 bytes.
            migrationBuilder.CreateTable(
                name: "dbaPort",
                columns: table => new
                {
                    portId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    jarStorageId = table.Column<long>(type: "int", nullable: false),
                    jarExernalFilesStorageId = table.Column<long>(type: "int", nullable: false),
                    jarMaterializedStorageId = table.Column<long>(type: "int", nullable: false),
                    photonName = table.Column<string>(type: "varchar(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    description = table.Column<string>(type: "varchar(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    relativePath = table.Column<string>(type: "varchar(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    photonState = table.Column<byte[]>(type: "longblob", nullable: false),
                    photonSamplingTime = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaPort", x => x.portId);
                    // All three storage columns cascade. Deleting any one of the three storages a
                    // port names deletes the port, and a single storage may fill more than one of
                    // these roles.
                    table.ForeignKey(
                        name: "FK_dbaPort_dbaStorage_jarExernalFilesStorageId",
                        column: x => x.jarExernalFilesStorageId,
                        principalTable: "dbaStorage",
                        principalColumn: "storageId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_dbaPort_dbaStorage_jarMaterializedStorageId",
                        column: x => x.jarMaterializedStorageId,
                        principalTable: "dbaStorage",
                        principalColumn: "storageId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_dbaPort_dbaStorage_jarStorageId",
                        column: x => x.jarStorageId,
                        principalTable: "dbaStorage",
                        principalColumn: "storageId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaRuntimeData",
                columns: table => new
                {
                    runtimeDataId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    hologramId = table.Column<int>(type: "int", nullable: false),
                    runtimeTimeStart = table.Column<long>(type: "bigint", nullable: false),
                    runtimeTimeEnd = table.Column<long>(type: "bigint", nullable: false),
                    photonState = table.Column<byte[]>(type: "longblob", nullable: false),
                    parameters = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    parametersFlatJsonFields = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    runtimeStateData = table.Column<byte[]>(type: "longblob", nullable: false),
                    logVersion = table.Column<short>(type: "smallint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaRuntimeData", x => x.runtimeDataId);
                    // Runtime data sits in the middle of the chain from hologram to runtime state
                    // to runtime state data. Deleting a hologram therefore reaches all three.
                    table.ForeignKey(
                        name: "FK_dbaRuntimeData_dbaHologram_hologramId",
                        column: x => x.hologramId,
                        principalTable: "dbaHologram",
                        principalColumn: "hologramId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // rtStateData is the only nullable column in this table. The remaining state columns
            // must be supplied on every insert.
            migrationBuilder.CreateTable(
                name: "dbaRuntimeState",
                columns: table => new
                {
                    runtimeStateId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    runtimeDataId = table.Column<int>(type: "int", nullable: false),
                    rtStateData = table.Column<byte[]>(type: "longblob", nullable: true),
                    triggerTransform = table.Column<int>(type: "int", nullable: false),
                    recoveryAction = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    rtStateDataFlatJsonFields = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    runtimeRefreshTime = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    stateHash = table.Column<long>(type: "bigint", nullable: false),
                    recordedState = table.Column<int>(type: "int", nullable: false),
                    logVersion = table.Column<short>(type: "smallint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaRuntimeState", x => x.runtimeStateId);
                    // Deleting a runtime data row deletes its states, and through them their state
                    // data.
                    table.ForeignKey(
                        name: "FK_dbaRuntimeState_dbaRuntimeData_runtimeDataId",
                        column: x => x.runtimeDataId,
                        principalTable: "dbaRuntimeData",
                        principalColumn: "runtimeDataId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaRuntimeStateData",
                columns: table => new
                {
                    runtimeStateDataId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    runtimeStateId = table.Column<long>(type: "bigint", nullable: false),
                    fiberRuntimeStateDataEncoding = table.Column<int>(type: "int", nullable: false),
                    fiberRuntimeStateData = table.Column<byte[]>(type: "longblob", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaRuntimeStateData", x => x.runtimeStateDataId);
                    // State data rows go with their runtime state. fiberRuntimeStateDataEncoding
                    // is stored next to the blob so that a reader can tell how to read
                    // fiberRuntimeStateData.
                    table.ForeignKey(
                        name: "FK_dbaRuntimeStateData_dbaRuntimeState_runtimeStateId",
                        column: x => x.runtimeStateId,
                        principalTable: "dbaRuntimeState",
                        principalColumn: "runtimeStateId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaSegment",
                columns: table => new
                {
                    segmentId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    mediaId = table.Column<int>(type: "int", nullable: false),
                    keyringId = table.Column<int>(type: "int", nullable: false),
                    localRoleFlags = table.Column<int>(type: "int", nullable: false),
                    segmentGroupName = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    name = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaSegment", x => x.segmentId);
                    // A segment is deleted when its keyring is deleted or when its media is
                    // deleted.
                    table.ForeignKey(
                        name: "FK_dbaSegment_dbaKeyring_keyringId",
                        column: x => x.keyringId,
                        principalTable: "dbaKeyring",
                        principalColumn: "keyringId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_dbaSegment_dbaMedia_mediaId",
                        column: x => x.mediaId,
                        principalTable: "dbaMedia",
                        principalColumn: "mediaId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // storagePath is ascii, so it holds at most 4096 bytes. A path with characters outside
            // ASCII cannot be stored as written.
            migrationBuilder.CreateTable(
                name: "dbaStorage",
                columns: table => new
                {
                    storageId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    storageTypeId = table.Column<int>(type: "int", nullable: false),
                    storagePath = table.Column<string>(type: "varchar(4096)", maxLength: 4096, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    storageMinWorkers = table.Column<int>(type: "int", nullable: false),
                    storageMaxWorkers = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaStorage", x => x.storageId);
                    // Deleting a storage type cascades to every storage of that type. From there
                    // it reaches media, asset files, certificates, ports, tracked file changes,
                    // and, through media, segments and vfs file rows.
                    table.ForeignKey(
                        name: "FK_dbaStorage_dbaStoragesTypes_storageTypeId",
                        column: x => x.storageTypeId,
                        principalTable: "dbaStoragesTypes",
                        principalColumn: "StorageTypeId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // datetime(6) keeps microseconds. A .NET DateTime counts 100-nanosecond ticks, so the
            // last tick digit is lost on a round trip, and DateTime.Kind is not stored.
            // originalFileSize, memFileLength, fileData and fileId may all be null.
            migrationBuilder.CreateTable(
                name: "dbaTrackedFileChanges",
                columns: table => new
                {
                    trackedFileChangeId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    storageId = table.Column<int>(type: "int", nullable: false),
                    originalFileSize = table.Column<long>(type: "bigint", nullable: true),
                    memFileLength = table.Column<int>(type: "int", nullable: true),
                    fileData = table.Column<byte[]>(type: "longblob", nullable: true),
                    lastChecked = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    filePath = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    hashAlgorithmName = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    hashAlgorithmOIDString = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    signedFileHash = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    changeType = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    changeDetected = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    fileId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaTrackedFileChanges", x => x.trackedFileChangeId);
                    // No delete action is given, so a storage file cannot be deleted while a
                    // tracked change names it. A null fileId skips the check.
                    table.ForeignKey(
                        name: "FK_dbaTrackedFileChanges_dbaStorageFiles_fileId",
                        column: x => x.fileId,
                        principalTable: "dbaStorageFiles",
                        principalColumn: "mediaVfsFileId");
                    // Deleting a storage deletes all changes tracked against it.
                    table.ForeignKey(
                        name: "FK_dbaTrackedFileChanges_dbaStorage_storageId",
                        column: x => x.storageId,
                        principalTable: "dbaStorage",
                        principalColumn: "storageId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Every text column here is ascii. User names, full names and e-mail addresses are
            // therefore limited to ASCII characters, at one byte each, and userEmail holds at most
            // 128 of them.
            migrationBuilder.CreateTable(
                name: "dbaUsers",
                columns: table => new
                {
                    userId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    userName = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    username_normalized = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    userFullName = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    userEmail = table.Column<string>(type: "varchar(128)", maxLength: 128, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    userPasswordHash = table.Column<string>(type: "varchar(64)", maxLength: 64, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    userPasswordSalt = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    userLastLogon = table.Column<int>(type: "int", nullable: false),
                    userFirstLogon = table.Column<int>(type: "int", nullable: false),
                    userLastActive = table.Column<int>(type: "int", nullable: false),
                    isUndeletable = table.Column<bool>(type: "tinyint(1)", nullable: false)
                        .Annotation("MySql:CharSet", "ascii")
                },
                constraints: table =>
                {
                    // Deleting a user deletes that user's certificates, group memberships and
                    // notifiers through their cascading foreign keys.
                    table.PrimaryKey("PK_dbaUsers", x => x.userId);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaUsersNotifiers",
                columns: table => new
                {
                    notifierId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    userId = table.Column<int>(type: "int", nullable: false),
                    notifierKind = table.Column<int>(type: "int", nullable: false),
                    notifierPreferences = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    notifierAddress = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: false)
                        .Annotation("MySql:CharSet", "ascii")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaUsersNotifiers", x => x.notifierId);
                    // A notifier is deleted together with its user.
                    table.ForeignKey(
                        name: "FK_dbaUsersNotifiers_dbaUsers_userId",
                        column: x => x.userId,
                        principalTable: "dbaUsers",
                        principalColumn: "userId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "dbaVirtualPort",
                columns: table => new
                {
                    virtualPortId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    hologramId = table.Column<int>(type: "int", nullable: false),
                    nestedPortId = table.Column<int>(type: "int", nullable: false),
                    virtualPortName = table.Column<string>(type: "varchar(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    pendingHologramId = table.Column<long>(type: "bigint", nullable: false),
                    hologramFailed = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    virtualPortHostBridging = table.Column<int>(type: "int", nullable: false),
                    virtualPortRestartTimeout = table.Column<int>(type: "int", nullable: false),
                    virtualPortDebuggerPendingPhotonId = table.Column<long>(type: "bigint", nullable: false),
                    virtualPortDebuggerAttachPort = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbaVirtualPort", x => x.virtualPortId);
                    // Deleting a hologram deletes its virtual ports.
                    table.ForeignKey(
                        name: "FK_dbaVirtualPort_dbaHologram_hologramId",
                        column: x => x.hologramId,
                        principalTable: "dbaHologram",
                        principalColumn: "hologramId",
                        onDelete: ReferentialAction.Cascade);
                    // This foreign key points back at this same table and cascades. Deleting a
                    // port deletes every port whose nestedPortId names it, then every port nested
                    // under those, and so on. nestedPortId is not nullable, so each insert must
                    // name a port that already exists.
                    table.ForeignKey(
                        name: "FK_dbaVirtualPort_dbaVirtualPort_nestedPortId",
                        column: x => x.nestedPortId,
                        principalTable: "dbaVirtualPort",
                        principalColumn: "virtualPortId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }

        /// <inheritdoc />
        private void Down_43(MigrationBuilder migrationBuilder)
        {
            // Tables that hold foreign keys are dropped before the tables they point at, because
            // MySQL refuses to drop a table that another table's foreign key still references. For
            // example, dbaRuntimeStateData goes before dbaRuntimeState, which goes before
            // dbaRuntimeData, which goes before dbaHologram, and dbaStorage goes just before
            // dbaStoragesTypes. Moving a drop earlier than its dependents makes Down fail partway.
            migrationBuilder.DropTable(
                name: "dbaAssetFile");

            migrationBuilder.DropTable(
                name: "dbaAssetLteRels");

            migrationBuilder.DropTable(
                name: "dbaAssetLteTag");

            migrationBuilder.DropTable(
                name: "dbaCertificate");

            migrationBuilder.DropTable(
                name: "dbaFiber");

            migrationBuilder.DropTable(
                name: "dbaGroupUserRel");

            migrationBuilder.DropTable(
                name: "dbaHologramDependingOnHologramRel");

            migrationBuilder.DropTable(
                name: "dbaHologramParameter");

            migrationBuilder.DropTable(
                name: "dbaKeyringLinks");

            migrationBuilder.DropTable(
                name: "dbaMediaVfsFiles");

            migrationBuilder.DropTable(
                name: "dbaParameterLteOptionValues");

            migrationBuilder.DropTable(
                name: "dbaPhotonTriggers");

            migrationBuilder.DropTable(
                name: "dbaPort");

            migrationBuilder.DropTable(
                name: "dbaRuntimeStateData");

            migrationBuilder.DropTable(
                name: "dbaSegment");

            migrationBuilder.DropTable(
                name: "dbaTrackedFileChanges");

            migrationBuilder.DropTable(
                name: "dbaUsersNotifiers");

            migrationBuilder.DropTable(
                name: "dbaVirtualPort");

            migrationBuilder.DropTable(
                name: "dbaAssetLte");

            migrationBuilder.DropTable(
                name: "dbaTagLte");

            migrationBuilder.DropTable(
                name: "dbaGroup");

            migrationBuilder.DropTable(
                name: "dbaKeyring");

            migrationBuilder.DropTable(
                name: "dbaMediaVfsFileVersions");

            migrationBuilder.DropTable(
                name: "dbaMediaVersions");

            migrationBuilder.DropTable(
                name: "dbaUsers");

            // dbaRuntimeState can go here only because dbaRuntimeStateData is already gone.
            migrationBuilder.DropTable(
                name: "dbaRuntimeState");

            migrationBuilder.DropTable(
                name: "dbaStorageFiles");

            migrationBuilder.DropTable(
                name: "dbaMedia");

            migrationBuilder.DropTable(
                name: "dbaRuntimeData");

            // Media, certificates, ports, asset files and tracked file changes all point at
            // dbaStorage, so it is dropped only after all of them.
            migrationBuilder.DropTable(
                name: "dbaStorage");

            // Fibers, parameters, option values, triggers, ports, runtime data and dependency rows
            // all point at dbaHologram, so it comes after them.
            migrationBuilder.DropTable(
                name: "dbaHologram");

            migrationBuilder.DropTable(
                name: "dbaStoragesTypes");
        }

        /// <summary>
        /// This is a column layout for one table, given as an anonymous object in the same form Up
        /// uses for its column lists. column1 is a Guid stored as 36 ascii characters (32 hex
        /// digits plus 4 hyphens), and ascii_general_ci makes upper-case and lower-case hex compare
        /// equal. column9 and column11 are capped at 16,777,216 bytes, which is 2^24 bytes or 16
        /// MiB. column8 is TEXT, which holds up to 65,535 bytes, and 4096 utf8mb4 characters need
        /// at most 16,384 bytes. Columns 8, 9, 11, 17, 19 to 24, 26 and 30 accept null, and all
        /// others must be set on insert.
        /// </summary>
        private static object ColumnDefinitions_v0_43(ColumnsBuilder table) => new
        {
            column1 = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
            column2 = table.Column<long>(type: "bigint", nullable: false),
            column3 = table.Column<int>(type: "int", nullable: false),
            column4 = table.Column<int>(type: "int", nullable: false),
            column5 = table.Column<int>(type: "int", nullable: false),
            column6 = table.Column<int>(type: "int", nullable: false),
            column7 = table.Column<long>(type: "bigint", nullable: false),
            column8 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            column9 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
            column10 = table.Column<int>(type: "int", nullable: false),
            column11 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
            column12 = table.Column<long>(type: "bigint", nullable: false),
            column13 = table.Column<int>(type: "int", nullable: false),
            column14 = table.Column<int>(type: "int", nullable: false),
            column15 = table.Column<int>(type: "int", nullable: false),
            column16 = table.Column<int>(type: "int", nullable: false),
            column17 = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            column18 = table.Column<int>(type: "int", nullable: false),
            column19 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            column20 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            column21 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            column22 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            column23 = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            column24 = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            column25 = table.Column<long>(type: "bigint", nullable: false),
            column26 = table.Column<long>(type: "bigint", nullable: true),
            column27 = table.Column<long>(type: "bigint", nullable: false),
            column28 = table.Column<long>(type: "bigint", nullable: false),
            column29 = table.Column<long>(type: "bigint", nullable: false),
            column30 = table.Column<long>(type: "bigint", nullable: true)
        };
    }
}
