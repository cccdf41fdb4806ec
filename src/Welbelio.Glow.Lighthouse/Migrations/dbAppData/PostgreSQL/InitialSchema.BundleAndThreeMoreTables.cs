/*
 * Creates four related PostgreSQL tables and drops them again: Bundle is the root record, each
 * AppData row points at one Bundle, each Report row points at one AppData row, and each Directory
 * row can point at two Bundles and at a parent Directory. Up_111 creates the tables in dependency
 * order and then adds one index per foreign-key column. Down_111 drops the tables in reverse
 * dependency order. Both methods are private, so only other members of this partial class can call
 * them, and they share nothing but the MigrationBuilder passed in.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_111(MigrationBuilder migrationBuilder)
        {
            // Bundle must be created first because AppData and Directory both declare foreign keys
            // to its id column, and PostgreSQL rejects a constraint whose referenced table does
            // not exist yet. The id column uses identity-by-default generation: the database fills
            // it in when an insert leaves it out, but still accepts an explicit value. Every
            // column here is NOT NULL except upl_session_id. The Header_ prefixed columns hold
            // their values inline in each Bundle row rather than in a separate table.
            migrationBuilder.CreateTable(
                name: "Bundle",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    driver_id = table.Column<int>(type: "integer", nullable: false),
                    base_id = table.Column<int>(type: "integer", nullable: false),
                    unit_id = table.Column<int>(type: "integer", nullable: false),
                    unit_name = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    name = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    transform_version = table.Column<int>(type: "integer", nullable: false),
                    data_flags = table.Column<int>(type: "integer", nullable: false),
                    compression_flags = table.Column<int>(type: "integer", nullable: false),
                    filesystem_flags = table.Column<int>(type: "integer", nullable: false),
                    payload_uploaded_size = table.Column<long>(type: "bigint", nullable: false),
                    payload_size = table.Column<long>(type: "bigint", nullable: false),
                    payload_total_files = table.Column<long>(type: "bigint", nullable: false),
                    environment = table.Column<int>(type: "integer", nullable: false),
                    built_by = table.Column<int>(type: "integer", nullable: false),
                    built_at = table.Column<int>(type: "integer", nullable: false),
                    uploaded_by = table.Column<int>(type: "integer", nullable: false),
                    uploaded_at = table.Column<int>(type: "integer", nullable: false),
                    bundler_client_version = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    identity = table.Column<Guid>(type: "uuid", nullable: false),
                    signature = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    compat_checksum = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    notes = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    branch_name = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    bundle = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: false),
                    disk_usage = table.Column<long>(type: "bigint", nullable: false),
                    bundle_flags = table.Column<int>(type: "integer", nullable: false),
                    binaries = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: false),
                    token = table.Column<long>(type: "bigint", nullable: false),
                    Header_Version = table.Column<int>(type: "integer", nullable: false),
                    Header_BuildMachineOS = table.Column<int>(type: "integer", nullable: false),
                    Header_BuildMachineOS_Version = table.Column<int>(type: "integer", nullable: false),
                    Header_CapabilityFlags = table.Column<int>(type: "integer", nullable: false),
                    Header_BuildVersion = table.Column<int>(type: "integer", nullable: false),
                    Header_BuildType = table.Column<int>(type: "integer", nullable: false),
                    Header_ReservedFlags = table.Column<int>(type: "integer", nullable: false),
                    Header_FeatureFlags_ = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag1 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag2 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag3 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag4 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag5 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag6 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag7 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag8 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag9 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag10 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag11 = table.Column<int>(type: "integer", nullable: false),
                    Header_Features_Flag12 = table.Column<int>(type: "integer", nullable: false),
                    Header_ReservationConfig_RateLimitingConfig_Pages = table.Column<int>(type: "integer", nullable: false),
                    Header_ReservationConfig_RateLimitingConfig_Period = table.Column<int>(type: "integer", nullable: false),
                    Header_ReservationConfig_RateLimitingConfig_Bytes = table.Column<int>(type: "integer", nullable: false),
                    Header_ReservationConfig_RateLimitingConfig_Files = table.Column<int>(type: "integer", nullable: false),
                    Header_ReservationConfig_Limits_Pages = table.Column<int>(type: "integer", nullable: false),
                    Header_ReservationConfig_Limits_Bytes = table.Column<int>(type: "integer", nullable: false),
                    Header_ReservationConfig_Limits_Files = table.Column<int>(type: "integer", nullable: false),
                    Header_UserDataSize = table.Column<int>(type: "integer", nullable: false),
                    upl_session_id = table.Column<byte[]>(type: "bytea", maxLength: 256, nullable: true),
                    timestamp = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key gives id the unique constraint that PostgreSQL requires of
                    // any column a foreign key targets, so it must be in place before AppData and
                    // Directory reference it.
                    table.PrimaryKey("PK_Bundle", x => x.id);
                });

            // AppData comes second because it needs Bundle to exist, and it must exist before
            // Report, whose foreign key targets AppData.Id. BundleId is NOT NULL, so each AppData
            // row refers to exactly one Bundle.
            migrationBuilder.CreateTable(
                name: "AppData",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    BundleId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppData", x => x.Id);
                    // With cascade, deleting a Bundle also deletes its AppData rows, and Report's
                    // own cascade then deletes their Reports. For example, a Bundle with two
                    // AppData rows that each have three Reports takes 1 + 2 + 6 = 9 rows with it.
                    table.ForeignKey(
                        name: "FK_AppData_Bundle_BundleId",
                        column: x => x.BundleId,
                        principalTable: "Bundle",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The self-referencing foreign key on ParentDirectoryId can sit in the same
            // CreateTable because the table exists by the time its constraints are added. All
            // three reference columns are nullable, and PostgreSQL does not check a null value
            // against the referenced table.
            migrationBuilder.CreateTable(
                name: "Directory",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Name = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: false),
                    FirstChildBundleId = table.Column<long>(type: "bigint", nullable: true),
                    LastChildBundleId = table.Column<long>(type: "bigint", nullable: true),
                    ParentDirectoryId = table.Column<int>(type: "integer", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Directory", x => x.Id);
                    // No onDelete is given, so EF Core emits NO ACTION. Deleting a Bundle that a
                    // Directory still names as FirstChildBundleId fails until that reference is
                    // cleared or changed.
                    table.ForeignKey(
                        name: "FK_Directory_Bundle_FirstChildBundleId",
                        column: x => x.FirstChildBundleId,
                        principalTable: "Bundle",
                        principalColumn: "id");
                    // Same NO ACTION rule as the first-child key: a Bundle named as
                    // LastChildBundleId cannot be deleted while the reference remains.
                    table.ForeignKey(
                        name: "FK_Directory_Bundle_LastChildBundleId",
                        column: x => x.LastChildBundleId,
                        principalTable: "Bundle",
                        principalColumn: "id");
                    // Also NO ACTION, so nothing cascades down the tree. A Directory that other
                    // rows name as their parent cannot be deleted until those children are deleted
                    // or re-parented.
                    table.ForeignKey(
                        name: "FK_Directory_Directory_ParentDirectoryId",
                        column: x => x.ParentDirectoryId,
                        principalTable: "Directory",
                        principalColumn: "Id");
                });

            // Report's Id is a uuid with no identity annotation or default, so every insert must
            // supply the value itself. FullCrashReport and SubmittedJSON, like Bundle's bundle and
            // binaries, are plain bytea, a type that takes no length modifier. Their maxLength of
            // 16777216 (2^24 bytes, 16 MiB) therefore stays in the EF model and the database does
            // not enforce it. The varchar limits, by contrast, are part of the column type, and
            // PostgreSQL rejects longer strings.
            migrationBuilder.CreateTable(
                name: "Report",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    ApplicationDataId = table.Column<long>(type: "bigint", nullable: false),
                    CrashType = table.Column<int>(type: "integer", nullable: false),
                    NetworkStatus = table.Column<int>(type: "integer", nullable: false),
                    SessionDuration = table.Column<int>(type: "integer", nullable: false),
                    SecondsSinceLastSceneLoad = table.Column<int>(type: "integer", nullable: false),
                    mem_limit = table.Column<long>(type: "bigint", nullable: false),
                    Stack = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    FullCrashReport = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    mem_allocs_since_gc = table.Column<int>(type: "integer", nullable: false),
                    SubmittedJSON = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    mem_size_since_gc = table.Column<long>(type: "bigint", nullable: false),
                    ExportStatus = table.Column<int>(type: "integer", nullable: false),
                    UploadStatus = table.Column<int>(type: "integer", nullable: false),
                    UploadAttempts = table.Column<int>(type: "integer", nullable: false),
                    mem_size_since_last_scene_load = table.Column<int>(type: "integer", nullable: false),
                    CountryCode = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    dyn_dec_cnt = table.Column<int>(type: "integer", nullable: false),
                    SessionID = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    ProcessID = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    ApplicationVersion = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    Receiver = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    ServerHost = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    FilteredStackTrace = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    UploadDate = table.Column<long>(type: "bigint", nullable: false),
                    DocDate = table.Column<long>(type: "bigint", nullable: true),
                    dyn_dec_avg = table.Column<long>(type: "bigint", nullable: false),
                    dyn_dec_med = table.Column<long>(type: "bigint", nullable: false),
                    dyn_dec_min = table.Column<long>(type: "bigint", nullable: false),
                    dyn_dec_max = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Report", x => x.Id);
                    // Cascade ties each Report's lifetime to its AppData row. This is the second
                    // link of the chain that starts at Bundle's cascade.
                    table.ForeignKey(
                        name: "FK_Report_AppData_ApplicationDataId",
                        column: x => x.ApplicationDataId,
                        principalTable: "AppData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // PostgreSQL does not index foreign-key columns on its own. Without this index,
            // lookups by BundleId, including the cascade run when a Bundle is deleted, would scan
            // the whole AppData table. All indexes come after the CreateTable calls because each
            // one needs its table to exist.
            migrationBuilder.CreateIndex(
                name: "IX_AppData_BundleId",
                table: "AppData",
                column: "BundleId");

            // Lets the NO ACTION check on a Bundle delete find referencing Directory rows without
            // a full scan.
            migrationBuilder.CreateIndex(
                name: "IX_Directory_FirstChildBundleId",
                table: "Directory",
                column: "FirstChildBundleId");

            // Serves the same NO ACTION check for the last-child reference.
            migrationBuilder.CreateIndex(
                name: "IX_Directory_LastChildBundleId",
                table: "Directory",
                column: "LastChildBundleId");

            // Speeds up filtering Directory rows by parent, and the check that blocks deleting a
            // Directory that still has children.
            migrationBuilder.CreateIndex(
                name: "IX_Directory_ParentDirectoryId",
                table: "Directory",
                column: "ParentDirectoryId");

            // Supports the cascade from AppData to Report and any query for the Reports of one
            // AppData row.
            migrationBuilder.CreateIndex(
                name: "IX_Report_ApplicationDataId",
                table: "Report",
                column: "ApplicationDataId");
        }

        /// <inheritdoc />
        private void Down_111(MigrationBuilder migrationBuilder)
        {
            // Directory goes first because its foreign keys point at Bundle, and a table cannot be
            // dropped while other tables' constraints reference it. Its self-reference does not
            // block its own drop.
            migrationBuilder.DropTable(
                name: "Directory");

            // Report must be dropped before AppData because Report's foreign key targets
            // AppData.Id. Its order relative to Directory does not matter, since neither
            // references the other.
            migrationBuilder.DropTable(
                name: "Report");

            // AppData can be dropped once Report is gone, and it must go before Bundle.
            migrationBuilder.DropTable(
                name: "AppData");

            // Bundle is dropped last, after every table that referenced it. PostgreSQL drops each
            // table's indexes along with the table, so no DropIndex calls are needed to undo the
            // indexes created in Up_111.
            migrationBuilder.DropTable(
                name: "Bundle");
        }
    }
}
