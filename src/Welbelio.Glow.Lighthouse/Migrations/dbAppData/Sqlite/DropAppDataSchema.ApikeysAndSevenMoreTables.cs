/*
 * Defines one step of an Entity Framework Core migration for a SQLite database. Up_61 creates
 * eight tables, each with its primary key and foreign keys, then adds a non-unique index on every
 * one of the sixteen foreign-key columns. Down_61 reverses the step by dropping the same eight
 * tables. None of the eight tables references another of them, so every foreign key points at a
 * table outside this step. Both methods are private members of the partial DropAppDataSchema
 * class, so only code inside that class can run them, and each acts only through the
 * MigrationBuilder it is given.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_61(MigrationBuilder migrationBuilder)
        {
            // Keyed by a Guid stored as TEXT. Columns marked nullable accept null; every other
            // column needs a value on insert, since none gets a default here. SQLite does not
            // enforce declared TEXT or BLOB lengths, so values such as 4096 for description or
            // 16777216 for the IP blobs are not limits the database applies.
            migrationBuilder.CreateTable(
                name: "apikeys",
                columns: table => new
                {
                    uuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    refKeyOwner = table.Column<long>(type: "INTEGER", nullable: false),
                    validTill = table.Column<int>(type: "INTEGER", nullable: false),
                    validSince = table.Column<int>(type: "INTEGER", nullable: false),
                    created = table.Column<int>(type: "INTEGER", nullable: false),
                    lastUsed = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestCount = table.Column<long>(type: "INTEGER", nullable: false),
                    description = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    ipRestrictionsReferers = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    portRestrictionsReferers = table.Column<int>(type: "INTEGER", nullable: false),
                    ipRestrictionsIPs = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    throttleDurationAuth = table.Column<long>(type: "INTEGER", nullable: false),
                    throttleDurationAuthType = table.Column<int>(type: "INTEGER", nullable: false),
                    throttleDurationLOC = table.Column<int>(type: "INTEGER", nullable: false),
                    throttleDurationLOCType = table.Column<int>(type: "INTEGER", nullable: false),
                    throttleCountAuth = table.Column<int>(type: "INTEGER", nullable: false),
                    lastIP = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    lastPort = table.Column<int>(type: "INTEGER", nullable: false),
                    deviceInformationDeviceManufacturer = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    deviceInformationDeviceDescription = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    deviceInformationDeviceModel = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    deviceInformationDevice = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    identificationBrowser = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    identificationOs = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    accounttype = table.Column<long>(type: "INTEGER", nullable: false),
                    accounttype_id = table.Column<long>(type: "INTEGER", nullable: true),
                    accountkey = table.Column<long>(type: "INTEGER", nullable: false),
                    logCreate = table.Column<long>(type: "INTEGER", nullable: false),
                    aTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    a_id = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // Rows are unique by uuid, so inserting a second row with the same Guid fails.
                    table.PrimaryKey("PK_apikeys", x => x.uuid);
                    // accounttype_id is nullable, so a row may hold null and reference no acctypes
                    // row. A non-null value must match an acctypes uid when foreign keys are
                    // enforced. With no onDelete given, the action is no action.
                    table.ForeignKey(
                        name: "FK_apikeys_acctype_accounttype_id",
                        column: x => x.accounttype_id,
                        principalTable: "acctypes",
                        principalColumn: "uid");
                    // refKeyOwner is required, so every row must point at an accusers row. With
                    // the default no-action rule, an accusers row cannot be deleted while apikeys
                    // rows still reference it, as long as foreign keys are enforced.
                    table.ForeignKey(
                        name: "FK_apikeys_accuser_refKeyOwner_id",
                        column: x => x.refKeyOwner,
                        principalTable: "accusers",
                        principalColumn: "uid");
                    // a_id is nullable like accounttype_id, and the same no-action rule guards the
                    // apilogs rows it points at.
                    table.ForeignKey(
                        name: "FK_apikeys_apilogs_a_id",
                        column: x => x.a_id,
                        principalTable: "apilogs",
                        principalColumn: "uid");
                });

            // id is plain TEXT supplied by the caller, not generated. sha512 is required while
            // data may be null, and sizeInByte is its own required column that nothing here
            // computes from data.
            migrationBuilder.CreateTable(
                name: "blobs",
                columns: table => new
                {
                    id = table.Column<string>(type: "TEXT", nullable: false),
                    name = table.Column<string>(type: "TEXT", nullable: false),
                    description = table.Column<string>(type: "TEXT", nullable: true),
                    sha512 = table.Column<byte[]>(type: "BLOB", maxLength: 131072, nullable: false),
                    putDate = table.Column<long>(type: "INTEGER", nullable: false),
                    modDate = table.Column<long>(type: "INTEGER", nullable: false),
                    sizeInByte = table.Column<long>(type: "INTEGER", nullable: false),
                    dataAccessType_id = table.Column<int>(type: "INTEGER", nullable: false),
                    data = table.Column<byte[]>(type: "BLOB", maxLength: 4194304, nullable: true)
                },
                constraints: table =>
                {
                    // One row per id; a repeated id is rejected.
                    table.PrimaryKey("PK_blobs", x => x.id);
                    // dataAccessType_id is a required int, so every blob must name a
                    // blobDataAccessType row. With no onDelete, a referenced blobDataAccessType
                    // row cannot be deleted while blobs use it.
                    table.ForeignKey(
                        name: "FK_blobs_blobDataAccessType_dataAccessType_id",
                        column: x => x.dataAccessType_id,
                        principalTable: "blobDataAccessType",
                        principalColumn: "id");
                });

            // owner is required and repository optional, and both link to other tables in the
            // constraints below.
            migrationBuilder.CreateTable(
                name: "ITCXBD",
                columns: table => new
                {
                    uuid = table.Column<string>(type: "TEXT", nullable: false),
                    owner = table.Column<string>(type: "TEXT", nullable: false),
                    date = table.Column<long>(type: "INTEGER", nullable: false),
                    repository = table.Column<string>(type: "TEXT", nullable: true),
                    description = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ITCXBD", x => x.uuid);
                    // Cascade: deleting an accusers row also deletes every ITCXBD row whose owner
                    // matches its uid.
                    table.ForeignKey(
                        name: "FK_ITCXBD_accusers_owner",
                        column: x => x.owner,
                        principalTable: "accusers",
                        principalColumn: "uid",
                        onDelete: ReferentialAction.Cascade);
                    // No cascade here. A null repository references nothing, while a repositories
                    // row that some ITCXBD row still references cannot be deleted.
                    table.ForeignKey(
                        name: "FK_ITCXBD_repositories_repository",
                        column: x => x.repository,
                        principalTable: "repositories",
                        principalColumn: "uuid");
                });

            // Every column is required, including the sha512Hash and logData blobs, so a log row
            // cannot be stored without its data and hash.
            migrationBuilder.CreateTable(
                name: "kaleidoscopeLogs",
                columns: table => new
                {
                    id = table.Column<string>(type: "TEXT", nullable: false),
                    serverId = table.Column<string>(type: "TEXT", nullable: false),
                    applicationInstance = table.Column<string>(type: "TEXT", nullable: false),
                    logDate = table.Column<long>(type: "INTEGER", nullable: false),
                    localFilename = table.Column<string>(type: "TEXT", nullable: false),
                    currentFilePosition = table.Column<long>(type: "INTEGER", nullable: false),
                    recievedDate = table.Column<long>(type: "INTEGER", nullable: false),
                    size = table.Column<long>(type: "INTEGER", nullable: false),
                    sha512Hash = table.Column<byte[]>(type: "BLOB", maxLength: 262144, nullable: false),
                    compressedSize = table.Column<long>(type: "INTEGER", nullable: false),
                    position = table.Column<long>(type: "INTEGER", nullable: false),
                    logData = table.Column<byte[]>(type: "BLOB", maxLength: 262144, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_kaleidoscopeLogs", x => x.id);
                    // Without onDelete this link blocks deleting an appInstances row while log
                    // rows reference it.
                    table.ForeignKey(
                        name: "FK_kaleidoscopeLogs_appInstances_applicationInstance",
                        column: x => x.applicationInstance,
                        principalTable: "appInstances",
                        principalColumn: "id");
                    // Cascade, so deleting a servers row removes its log rows. Those same rows
                    // still block deleting their appInstances row until the cascade or another
                    // delete clears them.
                    table.ForeignKey(
                        name: "FK_kaleidoscopeLogs_servers_serverId",
                        column: x => x.serverId,
                        principalTable: "servers",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // All three columns are required, so each key row names one owner and one repository.
            migrationBuilder.CreateTable(
                name: "keys",
                columns: table => new
                {
                    uuid = table.Column<string>(type: "TEXT", nullable: false),
                    owner = table.Column<string>(type: "TEXT", nullable: false),
                    repository = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_keys", x => x.uuid);
                    // Cascade: deleting the owning accusers row deletes its keys rows.
                    table.ForeignKey(
                        name: "FK_keys_accusers_owner",
                        column: x => x.owner,
                        principalTable: "accusers",
                        principalColumn: "uid",
                        onDelete: ReferentialAction.Cascade);
                    // Also cascades, so deleting a repositories row removes every keys row for it,
                    // whatever its owner.
                    table.ForeignKey(
                        name: "FK_keys_repositories_repository",
                        column: x => x.repository,
                        principalTable: "repositories",
                        principalColumn: "uuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links two holograms rows through hologramId and hgXuuid. DataSourceType and
            // Data_hash are required, while the other Data columns may be null.
            migrationBuilder.CreateTable(
                name: "hologramAttachedHolograms",
                columns: table => new
                {
                    id = table.Column<string>(type: "TEXT", nullable: false),
                    hologramId = table.Column<string>(type: "TEXT", nullable: false),
                    hgXuuid = table.Column<string>(type: "TEXT", nullable: false),
                    position = table.Column<int>(type: "INTEGER", nullable: false),
                    DataId = table.Column<string>(type: "TEXT", nullable: true),
                    DataUrl = table.Column<string>(type: "TEXT", nullable: true),
                    DataSource = table.Column<string>(type: "TEXT", maxLength: 1073741824, nullable: true),
                    DataMimeType = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    DataSourceType = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    DataElapsedTime = table.Column<long>(type: "INTEGER", nullable: false),
                    Data_hash = table.Column<byte[]>(type: "BLOB", maxLength: 262144, nullable: false)
                },
                constraints: table =>
                {
                    // id alone identifies a row, so the same hologramId and hgXuuid pair may
                    // appear more than once.
                    table.PrimaryKey("PK_hologramAttachedHolograms", x => x.id);
                    // Neither holograms link cascades. A holograms row referenced in either column
                    // cannot be deleted until these rows are removed first, as long as foreign
                    // keys are enforced.
                    table.ForeignKey(
                        name: "FK_hologramAttachedHolograms_holograms_hologramId",
                        column: x => x.hologramId,
                        principalTable: "holograms",
                        principalColumn: "id");
                    // Points at the same holograms.id column as the link above, under its own
                    // constraint name.
                    table.ForeignKey(
                        name: "FK_hologramAttachedHolograms_holograms_hgXuuid",
                        column: x => x.hgXuuid,
                        principalTable: "holograms",
                        principalColumn: "id");
                });

            // No surrogate id; a row is identified only by the three columns in its primary key.
            // create, read, write, delete and writeContent are required INTEGER values.
            migrationBuilder.CreateTable(
                name: "hologramXAPIPermissions",
                columns: table => new
                {
                    hologramId = table.Column<string>(type: "TEXT", nullable: false),
                    accountUserType = table.Column<int>(type: "INTEGER", nullable: false),
                    accountId = table.Column<string>(type: "TEXT", nullable: false),
                    create = table.Column<long>(type: "INTEGER", nullable: false),
                    read = table.Column<long>(type: "INTEGER", nullable: false),
                    write = table.Column<long>(type: "INTEGER", nullable: false),
                    delete = table.Column<long>(type: "INTEGER", nullable: false),
                    writeContent = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Composite key: one row per hologramId, accountUserType and accountId. For
                    // example, the same hologram and account stored under two different
                    // accountUserType values give two rows, but repeating all three values fails.
                    table.PrimaryKey("PK_hologramXAPIPermissions", x => new { x.hologramId, x.accountUserType, x.accountId });
                    // Both links cascade, so deleting a holograms row or an accusers row removes
                    // the permission rows that refer to it.
                    table.ForeignKey(
                        name: "FK_hologramXAPIPermissions_holograms_hologramId",
                        column: x => x.hologramId,
                        principalTable: "holograms",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_hologramXAPIPermissions_accusers_accountId",
                        column: x => x.accountId,
                        principalTable: "accusers",
                        principalColumn: "uid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unlike hologramXAPIPermissions, rows get a surrogate id, so nothing stops two rows
            // with the same hologram, account, ipv6 and port.
            migrationBuilder.CreateTable(
                name: "hologramXAPIYummyIPs",
                columns: table => new
                {
                    id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    hologramId = table.Column<string>(type: "TEXT", nullable: false),
                    accountUserType = table.Column<int>(type: "INTEGER", nullable: false),
                    accountId = table.Column<string>(type: "TEXT", nullable: false),
                    ipv6 = table.Column<string>(type: "TEXT", unicode: false, maxLength: 40, nullable: false),
                    port = table.Column<long>(type: "INTEGER", nullable: false),
                    create = table.Column<long>(type: "INTEGER", nullable: false),
                    delete = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // With the Sqlite:Autoincrement annotation, SQLite assigns ids that keep
                    // rising and are never reused after a row is deleted.
                    table.PrimaryKey("PK_hologramXAPIYummyIPs", x => x.id);
                    // Cascade: deleting an accusers row removes its rows here.
                    table.ForeignKey(
                        name: "FK_hologramXAPIYummyIPs_accusers_accountId",
                        column: x => x.accountId,
                        principalTable: "accusers",
                        principalColumn: "uid",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade: deleting a holograms row removes its rows here as well.
                    table.ForeignKey(
                        name: "FK_hologramXAPIYummyIPs_holograms_hologramId",
                        column: x => x.hologramId,
                        principalTable: "holograms",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each index covers one foreign-key column. Lookups by that column, and the checks or
            // cascades run when a referenced row is deleted, can then use the index instead of
            // scanning the table. None is unique, so many rows may share a value.
            migrationBuilder.CreateIndex(
                name: "IX_apikeys_a_id",
                table: "apikeys",
                column: "a_id");

            // Null accounttype_id values are stored in the index too.
            migrationBuilder.CreateIndex(
                name: "IX_apikeys_accounttype_id",
                table: "apikeys",
                column: "accounttype_id");

            // Supports finding all API keys of one accusers row.
            migrationBuilder.CreateIndex(
                name: "IX_apikeys_refKeyOwner",
                table: "apikeys",
                column: "refKeyOwner");

            // Used when a blobDataAccessType row is checked before deletion.
            migrationBuilder.CreateIndex(
                name: "IX_blobs_dataAccessType_id",
                table: "blobs",
                column: "dataAccessType_id");

            // Lets the cascade from accusers find a user's ITCXBD rows.
            migrationBuilder.CreateIndex(
                name: "IX_ITCXBD_owner",
                table: "ITCXBD",
                column: "owner");

            // Covers the nullable repository link.
            migrationBuilder.CreateIndex(
                name: "IX_ITCXBD_repository",
                table: "ITCXBD",
                column: "repository");

            // Used by the no-action check on appInstances.
            migrationBuilder.CreateIndex(
                name: "IX_kaleidoscopeLogs_applicationInstance",
                table: "kaleidoscopeLogs",
                column: "applicationInstance");

            // Lets the cascade from servers find the log rows to delete.
            migrationBuilder.CreateIndex(
                name: "IX_kaleidoscopeLogs_serverId",
                table: "kaleidoscopeLogs",
                column: "serverId");

            // Supports the cascade from accusers into keys.
            migrationBuilder.CreateIndex(
                name: "IX_keys_owner",
                table: "keys",
                column: "owner");

            // Supports the cascade from repositories into keys.
            migrationBuilder.CreateIndex(
                name: "IX_keys_repository",
                table: "keys",
                column: "repository");

            // One of two indexes on hologramAttachedHolograms, one per holograms link.
            migrationBuilder.CreateIndex(
                name: "IX_hologramAttachedHolograms_hgXuuid",
                table: "hologramAttachedHolograms",
                column: "hgXuuid");

            // The second index, covering hologramId.
            migrationBuilder.CreateIndex(
                name: "IX_hologramAttachedHolograms_hologramId",
                table: "hologramAttachedHolograms",
                column: "hologramId");

            // Lets the cascade from accusers reach permission rows without scanning.
            migrationBuilder.CreateIndex(
                name: "IX_hologramXAPIPermissions_accountId",
                table: "hologramXAPIPermissions",
                column: "accountId");

            migrationBuilder.CreateIndex(
                name: "IX_hologramXAPIPermissions_hologramId",
                table: "hologramXAPIPermissions",
                column: "hologramId");

            // Lets the accusers cascade reach hologramXAPIYummyIPs rows.
            migrationBuilder.CreateIndex(
                name: "IX_hologramXAPIYummyIPs_accountId",
                table: "hologramXAPIYummyIPs",
                column: "accountId");

            // Last of the sixteen indexes, one for each foreign key created above.
            migrationBuilder.CreateIndex(
                name: "IX_hologramXAPIYummyIPs_hologramId",
                table: "hologramXAPIYummyIPs",
                column: "hologramId");
        }

        /// <inheritdoc />
        private void Down_61(MigrationBuilder migrationBuilder)
        {
            // Drops the eight tables Up_61 created, along with all their rows. SQLite removes a
            // table's indexes together with it, so the sixteen indexes need no separate drop.
            // Because none of these tables references another, their drop order does not matter.
            migrationBuilder.DropTable(
                name: "apikeys");

            migrationBuilder.DropTable(
                name: "blobs");

            migrationBuilder.DropTable(
                name: "ITCXBD");

            // Dropping kaleidoscopeLogs also discards the stored logData and hash blobs.
            migrationBuilder.DropTable(
                name: "kaleidoscopeLogs");

            migrationBuilder.DropTable(
                name: "keys");

            migrationBuilder.DropTable(
                name: "hologramAttachedHolograms");

            // Removing the permission table removes every composite-key row with it.
            migrationBuilder.DropTable(
                name: "hologramXAPIPermissions");

            // After this last drop, none of the tables created in Up_61 remain.
            migrationBuilder.DropTable(
                name: "hologramXAPIYummyIPs");
        }
    }
}
