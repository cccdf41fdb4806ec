/*
 * Up_89 builds the SQLite app-data schema: it issues CREATE TABLE for fifteen tables through the
 * MigrationBuilder and then adds eight non-unique indexes. The tables carry no foreign keys, so
 * shared ids such as UBER_ID, TIP_ID, RANK_ID or CHALLENGE_ID are linked only by the values
 * written into them. Every CreateIndex call comes after all CreateTable calls, because each index
 * needs its table to exist when the operations run in sequence. The #nullable disable line turns
 * off nullable reference analysis for the file.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_89(MigrationBuilder migrationBuilder)
        {
            // vKey is a TEXT primary key with no value generation, so every insert must supply its
            // own key; vValue is the only column allowed to be NULL, which lets a variable exist
            // without a value.
            migrationBuilder.CreateTable(
                name: "dbAppVar",
                columns: table => new
                {
                    vKey = table.Column<string>(type: "TEXT", nullable: false),
                    vGroup = table.Column<string>(type: "TEXT", nullable: false),
                    vName = table.Column<string>(type: "TEXT", nullable: false),
                    vValue = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // PK_dbAppVar makes SQLite reject a second row with an existing vKey, so
                    // changing a variable means updating its row rather than inserting it again.
                    table.PrimaryKey("PK_dbAppVar", x => x.vKey);
                });

            // ID is the autoincrement key, and the CHALLENGE text is unique, so inserting a
            // challenge string that is already stored fails on AK_dbChallenges_CHALLENGE.
            migrationBuilder.CreateTable(
                name: "dbChallenges",
                columns: table => new
                {
                    CHALLENGE = table.Column<string>(type: "TEXT", nullable: false),
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ACCOUNT_ID = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: false),
                    ADMIN_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    REQUEST_ID = table.Column<long>(type: "INTEGER", nullable: false),
                    TIMESTAMP_REQUEST = table.Column<long>(type: "INTEGER", nullable: false),
                    TIMESTAMP_EXPIRE = table.Column<long>(type: "INTEGER", nullable: false),
                    UBER_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    RANK_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    UBER_URL = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    // The Sqlite:Autoincrement annotation on ID makes SQLite declare INTEGER
                    // PRIMARY KEY AUTOINCREMENT, so ids keep rising and an id freed by a deleted
                    // row is not handed out again.
                    table.PrimaryKey("PK_dbChallenges", x => x.ID);
                    table.UniqueConstraint("AK_dbChallenges_CHALLENGE", x => x.CHALLENGE);
                });

            // CHALLENGE_ID is a plain long with no foreign key, so a row can hold an ID that is
            // absent from dbChallenges without any error. DATA_IN and DATA_OUT are nullable, so a
            // row can be stored before either payload is filled in.
            migrationBuilder.CreateTable(
                name: "dbCommunications",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CHALLENGE_ID = table.Column<long>(type: "INTEGER", nullable: false),
                    DATA_IN = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    DATA_OUT = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    UBER_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    TIMESTAMP_RECEIVED = table.Column<long>(type: "INTEGER", nullable: false),
                    TIMESTAMP_SERVICED = table.Column<long>(type: "INTEGER", nullable: false),
                    TIMESTAMP_SENT = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Only ID is constrained here; lookups by UBER_ID rely on
                    // IX_dbCommunications_UBER_ID, which is created at the end of the method.
                    table.PrimaryKey("PK_dbCommunications", x => x.ID);
                });

            // TIP_ID and VERSION have no unique constraint, so several rows can share the same
            // TIP_ID and VERSION, and only the generated ID tells them apart.
            migrationBuilder.CreateTable(
                name: "dbConfigurations",
                columns: table => new
                {
                    ID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    VERSION = table.Column<int>(type: "INTEGER", nullable: false),
                    VALUE = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    RANK_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    TIP_ID = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Searches by TIP_ID use IX_dbConfigurations_TIP_ID, which is added once every
                    // table exists.
                    table.PrimaryKey("PK_dbConfigurations", x => x.ID);
                });

            // Every column is required, so a row needs SERIAL, UUID and both timestamps.
            // TIMESTAMP_EXPIRES has no index, so selecting expired rows scans the whole table.
            migrationBuilder.CreateTable(
                name: "dbErrorLog",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ERROR_MESSAGE = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    SERIAL = table.Column<long>(type: "INTEGER", nullable: false),
                    UUID = table.Column<long>(type: "INTEGER", nullable: false),
                    TIMESTAMP = table.Column<long>(type: "INTEGER", nullable: false),
                    TIMESTAMP_EXPIRES = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbErrorLog", x => x.ID);
                });

            // UBER_ID is a long here, while most other tables declare it as int. SQLite's INTEGER
            // stores both, so the width difference lies only in the CLR type. EVENT_SEVERITY and
            // EVENT_MESSAGE are both capped at 32 characters, but only the message may be NULL.
            migrationBuilder.CreateTable(
                name: "dbEventLog",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UBER_ID = table.Column<long>(type: "INTEGER", nullable: false),
                    EVENT_CODE = table.Column<int>(type: "INTEGER", nullable: false),
                    EVENT_SEVERITY = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    EVENT_TYPE = table.Column<int>(type: "INTEGER", nullable: false),
                    EVENT_MESSAGE = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    TIMESTAMP = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbEventLog", x => x.ID);
                });

            // UUID is the autoincrement key, so the database assigns it on insert. Subject and
            // Issuer are required and capped at 256 characters. The three time columns are 64-bit,
            // while MaxAge is a 32-bit int.
            migrationBuilder.CreateTable(
                name: "dbJWT",
                columns: table => new
                {
                    UUID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Subject = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    Issuer = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    CreationTime = table.Column<long>(type: "INTEGER", nullable: false),
                    AccessTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ExpireTime = table.Column<long>(type: "INTEGER", nullable: false),
                    MaxAge = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbJWT", x => x.UUID);
                });

            // This table shares KEY_ID, PARENT_ID, QUEUE_ID, HIERARCHY_ID, CULTURE_ID and
            // RESOURCE_UBER_ID with dbObjects, but here RESOURCE is nullable and STATUS is an int
            // rather than text. The four TIMESTAMP_ columns are int, which limits them to the
            // Int32 range of at most 2147483647, unlike the long timestamps in other tables.
            migrationBuilder.CreateTable(
                name: "dbObjectLogs",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    REQUEST_ID = table.Column<long>(type: "INTEGER", nullable: false),
                    UBER_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    TIP_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    QUEUE_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    HIERARCHY_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    CULTURE_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    OPERATION_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    STATUS = table.Column<int>(type: "INTEGER", nullable: false),
                    RESULT = table.Column<int>(type: "INTEGER", nullable: false),
                    KEY_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    PARENT_ID = table.Column<int>(type: "INTEGER", nullable: true),
                    OBJECT_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    KEY_NAME = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    QUEUE = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    RESOURCE_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    RESOURCE_UBER_ID = table.Column<int>(type: "INTEGER", nullable: true),
                    RESOURCE = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    CULTURE = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    VERSION = table.Column<int>(type: "INTEGER", nullable: false),
                    TIMESTAMP_EDIT = table.Column<int>(type: "INTEGER", nullable: false),
                    TIMESTAMP_RECEIVED = table.Column<int>(type: "INTEGER", nullable: false),
                    TIMESTAMP_RESPONSE = table.Column<int>(type: "INTEGER", nullable: false),
                    TIMESTAMP_REQUEST = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the only index on this table, so queries by OBJECT_ID or
                    // REQUEST_ID scan every row.
                    table.PrimaryKey("PK_dbObjectLogs", x => x.ID);
                });

            // ACTIVE is required TEXT with no length cap, while ACTIVE_COMMIT, RESOURCE and STATUS
            // are capped at 2048. PARENT_ID and RESOURCE_UBER_ID are the only nullable integers,
            // so a row without a parent stores NULL rather than 0.
            migrationBuilder.CreateTable(
                name: "dbObjects",
                columns: table => new
                {
                    ID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    KEY_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    PARENT_ID = table.Column<int>(type: "INTEGER", nullable: true),
                    QUEUE_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    HIERARCHY_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    CULTURE_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    RESOURCE_UBER_ID = table.Column<int>(type: "INTEGER", nullable: true),
                    RESOURCE = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: false),
                    OWNER_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    RESPONSIBLE_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    LATEST_VERSION = table.Column<int>(type: "INTEGER", nullable: false),
                    ACTIVE = table.Column<string>(type: "TEXT", nullable: false),
                    STATUS = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    ACTIVE_COMMIT = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbObjects", x => x.ID);
                });

            // STATE and STATE_INIT are nullable BLOBs capped at 16777216 bytes (16 MiB, 2^24) in
            // the model. SQLite does not enforce a declared length, so the database itself accepts
            // larger values.
            migrationBuilder.CreateTable(
                name: "dbStates",
                columns: table => new
                {
                    ID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    STATE = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    STATE_INIT = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    UBER_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    FIBER_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    INSTANCE_ID = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // FIBER_ID and INSTANCE_ID carry no uniqueness rule, so several rows may share
                    // the same UBER_ID and FIBER_ID pair. The two indexes on these columns are
                    // added at the end.
                    table.PrimaryKey("PK_dbStates", x => x.ID);
                });

            // UBER_ID is the only nullable column here, so a request row can be stored before it
            // has one. The text columns, including PASSWORD and ADMIN_USERNAME, are required and
            // capped at 256 characters.
            migrationBuilder.CreateTable(
                name: "dbTipRequests",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    USERNAME = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    EMAIL = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    DOMAIN = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    OPERATION = table.Column<int>(type: "INTEGER", nullable: false),
                    STATUS = table.Column<int>(type: "INTEGER", nullable: false),
                    PASSWORD = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    RANK_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    TIP_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    ADMIN_USERNAME = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    UBER_ID = table.Column<long>(type: "INTEGER", nullable: true),
                    TIMESTAMP = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbTipRequests", x => x.ID);
                });

            // Neither key column is generated, so the caller supplies both RANK_ID and TIP_ID.
            // ERROR_LOG, EVENT_LOG and OBJECT_LOGS are bool values that SQLite stores as INTEGER 0
            // or 1.
            migrationBuilder.CreateTable(
                name: "dbTips",
                columns: table => new
                {
                    TIP_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    RANK_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    ACCOUNT_ID = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: false),
                    ADMIN_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    USER_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    UBER_URL = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: false),
                    UBER_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    DOMAIN = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: false),
                    STATUS = table.Column<int>(type: "INTEGER", nullable: false),
                    TIMESTAMP_REQUEST = table.Column<long>(type: "INTEGER", nullable: false),
                    TIMESTAMP_EXPIRE = table.Column<long>(type: "INTEGER", nullable: false),
                    ERROR_LOG = table.Column<bool>(type: "INTEGER", nullable: false),
                    EVENT_LOG = table.Column<bool>(type: "INTEGER", nullable: false),
                    OBJECT_LOGS = table.Column<bool>(type: "INTEGER", nullable: false),
                    ERROR_MESSAGE = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    // The composite key is ordered RANK_ID then TIP_ID, so its index serves
                    // lookups by RANK_ID alone or by both, but not by TIP_ID alone. A pair such as
                    // (2, 7) can exist once, while (2, 8) and (3, 7) are separate rows.
                    table.PrimaryKey("PK_dbTips", x => new { x.RANK_ID, x.TIP_ID });
                });

            // TIP_ID is the key and is not generated, so there is at most one row per TIP_ID and
            // the caller sets it. PASSWORD allows 2048 characters here, against 256 in
            // dbTipRequests.
            migrationBuilder.CreateTable(
                name: "dbUsers",
                columns: table => new
                {
                    TIP_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    USERNAME = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    PASSWORD = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: false),
                    STATUS = table.Column<int>(type: "INTEGER", nullable: false),
                    RANK_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    LAST_UPDATE = table.Column<long>(type: "INTEGER", nullable: false),
                    LAST_ACCESS = table.Column<long>(type: "INTEGER", nullable: false),
                    FIRSTNAME = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    LASTNAME = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    NOTES = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbUsers", x => x.TIP_ID);
                });

            // Responsible and UserID have no unique constraint as a pair, so the same pairing can
            // be inserted twice. Each column gets its own index at the end of the method.
            migrationBuilder.CreateTable(
                name: "dbUsersAssignments",
                columns: table => new
                {
                    ID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Responsible = table.Column<int>(type: "INTEGER", nullable: false),
                    UserID = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbUsersAssignments", x => x.ID);
                });

            // No constraints argument is passed, so dbRecords has no primary key and duplicate
            // rows are accepted; SQLite still gives each row its hidden rowid. ID is a Guid that
            // EF Core stores as TEXT. FIELD_18 and FIELD_19 allow 262144 characters (256 Ki), the
            // largest text caps in the schema.
            migrationBuilder.CreateTable(
                name: "dbRecords",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "TEXT", nullable: false),
                    FIELD_1 = table.Column<long>(type: "INTEGER", nullable: false),
                    FIELD_2 = table.Column<int>(type: "INTEGER", nullable: false),
                    FIELD_3 = table.Column<int>(type: "INTEGER", nullable: false),
                    FIELD_4 = table.Column<int>(type: "INTEGER", nullable: false),
                    FIELD_5 = table.Column<int>(type: "INTEGER", nullable: false),
                    FIELD_6 = table.Column<long>(type: "INTEGER", nullable: false),
                    FIELD_7 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    FIELD_8 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    FIELD_9 = table.Column<int>(type: "INTEGER", nullable: false),
                    FIELD_10 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    FIELD_11 = table.Column<long>(type: "INTEGER", nullable: false),
                    FIELD_12 = table.Column<int>(type: "INTEGER", nullable: false),
                    FIELD_13 = table.Column<int>(type: "INTEGER", nullable: false),
                    FIELD_14 = table.Column<int>(type: "INTEGER", nullable: false),
                    FIELD_15 = table.Column<int>(type: "INTEGER", nullable: false),
                    FIELD_16 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    FIELD_17 = table.Column<int>(type: "INTEGER", nullable: false),
                    FIELD_18 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    FIELD_19 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    FIELD_20 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    FIELD_21 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    FIELD_22 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    FIELD_23 = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    FIELD_24 = table.Column<long>(type: "INTEGER", nullable: false),
                    FIELD_25 = table.Column<long>(type: "INTEGER", nullable: true),
                    FIELD_26 = table.Column<long>(type: "INTEGER", nullable: false),
                    FIELD_27 = table.Column<long>(type: "INTEGER", nullable: false),
                    FIELD_28 = table.Column<long>(type: "INTEGER", nullable: false),
                    FIELD_29 = table.Column<long>(type: "INTEGER", nullable: true)
                });

            // This non-unique composite index is led by UBER_ID, so it serves filters on UBER_ID
            // alone or on UBER_ID with RANK_ID, but not on RANK_ID alone.
            migrationBuilder.CreateIndex(
                name: "IX_dbChallenges_UBER_ID_RANK_ID",
                table: "dbChallenges",
                columns: new[] { "UBER_ID", "RANK_ID" });

            // Duplicates are allowed because unique is not set; the index lets UBER_ID lookups
            // skip a full scan of the BLOB-heavy rows.
            migrationBuilder.CreateIndex(
                name: "IX_dbCommunications_UBER_ID",
                table: "dbCommunications",
                column: "UBER_ID");

            // dbConfigurations rows are found by TIP_ID through this index, since its key is only
            // the generated ID.
            migrationBuilder.CreateIndex(
                name: "IX_dbConfigurations_TIP_ID",
                table: "dbConfigurations",
                column: "TIP_ID");

            // The composite index that follows begins with UBER_ID, so it cannot serve a search on
            // FIBER_ID alone; this separate index covers that case.
            migrationBuilder.CreateIndex(
                name: "IX_dbStates_FIBER_ID",
                table: "dbStates",
                column: "FIBER_ID");

            // This index serves filters on UBER_ID alone or on UBER_ID and FIBER_ID together, for
            // example UBER_ID = 5 AND FIBER_ID = 2.
            migrationBuilder.CreateIndex(
                name: "IX_dbStates_UBER_ID_FIBER_ID",
                table: "dbStates",
                columns: new[] { "UBER_ID", "FIBER_ID" });

            // It has the same column order as the dbChallenges index. The dbTips primary key
            // starts with RANK_ID, so searches by UBER_ID need this index instead.
            migrationBuilder.CreateIndex(
                name: "IX_dbTips_UBER_ID_RANK_ID",
                table: "dbTips",
                columns: new[] { "UBER_ID", "RANK_ID" });

            // Responsible and UserID each get their own index, so lookups from either side of an
            // assignment avoid a full scan. A filter on both columns can use only one of the two
            // indexes.
            migrationBuilder.CreateIndex(
                name: "IX_dbUsersAssignments_Responsible",
                table: "dbUsersAssignments",
                column: "Responsible");

            // This index makes finding every assignment row for one UserID a direct lookup rather
            // than a scan.
            migrationBuilder.CreateIndex(
                name: "IX_dbUsersAssignments_UserID",
                table: "dbUsersAssignments",
                column: "UserID");
        }
    }
}
