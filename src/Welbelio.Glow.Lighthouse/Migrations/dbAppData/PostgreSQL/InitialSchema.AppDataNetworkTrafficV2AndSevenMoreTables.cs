/*
 * Builds and removes one step of the PostgreSQL app-data schema, all of it in the public schema.
 * Up_101 creates seven id sequences first, then eight tables, then their indexes. Seven of the
 * eight tables take their id default from a matching sequence through nextval, so each sequence
 * has to exist before its table is created. appData_services_v2 holds five bigint columns named
 * after the ids of the routing, settings, access allow, access deny and commands tables, but no
 * foreign key is declared here, so those links are plain indexed numbers. Down_101 reverses the
 * step, dropping all tables before the sequences their defaults depend on.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

/// <inheritdoc />
public partial class InitialSchema : Migration
{
    /// <inheritdoc />
    private void Up_101(MigrationBuilder migrationBuilder)
    {
        // This is the only sequence here with a start and minimum set. The first service row that
        // relies on the default gets id 100000, the next gets 100001, and values below 100000 are
        // never produced.
        migrationBuilder.CreateSequence(
            name: "appData_sq_services_v2_id",
            schema: "public",
            startValue: 100000L,
            minValue: 100000L);

        // No start value is given, so this sequence and the five that follow start at EF Core's
        // default of 1 and count up by 1.
        migrationBuilder.CreateSequence(
            name: "appData_sq_services_routing_v2_id",
            schema: "public");

        migrationBuilder.CreateSequence(
            name: "appData_sq_services_settings_v2_id",
            schema: "public");

        migrationBuilder.CreateSequence(
            name: "appData_sq_services_access_allow_v2_id",
            schema: "public");

        migrationBuilder.CreateSequence(
            name: "appData_sq_services_access_deny_v2_id",
            schema: "public");

        migrationBuilder.CreateSequence(
            name: "appData_sq_services_commands_v2_id",
            schema: "public");

        // The sequence for appData_users_v2. It is created with the service sequences because
        // every table default below refers to a sequence by name.
        migrationBuilder.CreateSequence(
            name: "appData_sq_users_v2_id",
            schema: "public");

        // Traffic rows carry no sequence default. Each insert must supply its own uuid key, and
        // the routing values are copied into every row rather than referenced.
        migrationBuilder.CreateTable(
            name: "appData_network_traffic_v2",
            schema: "public",
            columns: table => new
            {
                time = table.Column<Guid>(type: "uuid", nullable: false),
                listener_id = table.Column<long>(type: "bigint", nullable: false),
                count_in = table.Column<int>(type: "integer", nullable: false),
                count_out = table.Column<int>(type: "integer", nullable: false),
                bytes_in = table.Column<int>(type: "integer", nullable: false),
                bytes_out = table.Column<int>(type: "integer", nullable: false),
                request_id = table.Column<long>(type: "bigint", nullable: false),
                reqQuery = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                reqBody = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                respStatusCode = table.Column<int>(type: "integer", nullable: false),
                respBody = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                respDuration = table.Column<long>(type: "bigint", nullable: false),
                reqIP = table.Column<int>(type: "integer", nullable: false),
                reqHost = table.Column<int>(type: "integer", nullable: false),
                reqHost_sslCert = table.Column<int>(type: "integer", nullable: false),
                reqHost_root = table.Column<int>(type: "integer", nullable: false),
                reqPath = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                reqMethod = table.Column<int>(type: "integer", nullable: false),
                headerReferer = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                headerUserAgent = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                reqCountryCodeISO = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                reqCountryNameEn = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                headerContentType = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                reqCity = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                routeService_id = table.Column<long>(type: "bigint", nullable: false),
                routeService_routing_host_partition_id = table.Column<long>(type: "bigint", nullable: true),
                routeService_routing_path_partition_id = table.Column<long>(type: "bigint", nullable: false),
                routeService_routing_methods = table.Column<long>(type: "bigint", nullable: false),
                routeService_routing_content_type_id = table.Column<long>(type: "bigint", nullable: false),
                routeService_routing_listener_id = table.Column<long>(type: "bigint", nullable: true)
            },
            constraints: table =>
            {
                // The uuid column is the only key. Inserting a uuid that already exists fails with
                // a unique violation, so callers must generate a fresh value for every row.
                table.PrimaryKey("PK_appData_network_traffic_v2", x => x.time);
            });

        // The central service record. Its five *_id columns are plain non-nullable bigints, so
        // every service row needs a value for each of them, even though the database does not
        // check that the referenced row exists.
        migrationBuilder.CreateTable(
            name: "appData_services_v2",
            schema: "public",
            columns: table => new
            {
                id = table.Column<long>(type: "bigint", nullable: false, defaultValueSql: "nextval('\"appData_sq_services_v2_id\"')"),
                name = table.Column<string>(type: "character varying(256)", nullable: false),
                reqType = table.Column<int>(type: "integer", nullable: false),
                services_routing_id = table.Column<long>(type: "bigint", nullable: false),
                services_settings_id = table.Column<long>(type: "bigint", nullable: false),
                services_access_allow_id = table.Column<long>(type: "bigint", nullable: false),
                services_access_deny_id = table.Column<long>(type: "bigint", nullable: false),
                services_commands_id = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                // The id default calls nextval with the sequence name in double quotes. PostgreSQL
                // folds unquoted names to lower case, so without the quotes it would look for a
                // different sequence than the mixed-case one created above.
                table.PrimaryKey("PK_appData_services_v2", x => x.id);
            });

        // Every column is non-nullable, so an insert with a null string or a null byte array is
        // rejected by the database. The bytea maxLength of 16,777,216 (16 MiB) is stored only in
        // EF Core's model, because the column type is plain bytea with no length limit.
        migrationBuilder.CreateTable(
            name: "appData_services_access_allow_v2",
            schema: "public",
            columns: table => new
            {
                id = table.Column<long>(type: "bigint", nullable: false, defaultValueSql: "nextval('\"appData_sq_services_access_allow_v2_id\"')"),
                show503_file = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: false),
                show503_redirect = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                show503_mime = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                show503_statuscode = table.Column<int>(type: "integer", nullable: false),
                jsonObj_subnets = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false)
            },
            constraints: table =>
            {
                // The allow table and the deny table below share exactly the same columns and each
                // get their own sequence. A change to one layout usually has to be made to the
                // other as well.
                table.PrimaryKey("PK_appData_services_access_allow_v2", x => x.id);
            });

        // Same layout as the allow table. character varying(n) limits are enforced by PostgreSQL
        // in characters, so a jsonObj_subnets value longer than 1024 characters makes the insert
        // fail instead of being cut short.
        migrationBuilder.CreateTable(
            name: "appData_services_access_deny_v2",
            schema: "public",
            columns: table => new
            {
                id = table.Column<long>(type: "bigint", nullable: false, defaultValueSql: "nextval('\"appData_sq_services_access_deny_v2_id\"')"),
                show503_file = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: false),
                show503_redirect = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                show503_mime = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                show503_statuscode = table.Column<int>(type: "integer", nullable: false),
                jsonObj_subnets = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_appData_services_access_deny_v2", x => x.id);
            });

        // All six hook columns are required, but their limits differ widely. onStart and onStop
        // accept up to 262,144 characters, while onCrash and onFilterEvent accept only 32.
        migrationBuilder.CreateTable(
            name: "appData_services_commands_v2",
            schema: "public",
            columns: table => new
            {
                id = table.Column<long>(type: "bigint", nullable: false, defaultValueSql: "nextval('\"appData_sq_services_commands_v2_id\"')"),
                onStart = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                onStop = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                onCrash = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                onFilterEvent = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                onLogRecord = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                onPageLoad = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false)
            },
            constraints: table =>
            {
                // Like the other sequence-backed tables, this key is filled by nextval when the
                // insert leaves id to the database default. An explicitly supplied id is stored as
                // given and does not move the sequence forward.
                table.PrimaryKey("PK_appData_services_commands_v2", x => x.id);
            });

        // Each routing row packs five bigint criteria. The traffic table copies the same five
        // values into its routeService_routing_* columns, but there host_partition_id and
        // listener_id are nullable while here all five are required.
        migrationBuilder.CreateTable(
            name: "appData_services_routing_v2",
            schema: "public",
            columns: table => new
            {
                id = table.Column<long>(type: "bigint", nullable: false, defaultValueSql: "nextval('\"appData_sq_services_routing_v2_id\"')"),
                host_partition_id = table.Column<long>(type: "bigint", nullable: false),
                path_partition_id = table.Column<long>(type: "bigint", nullable: false),
                methods = table.Column<long>(type: "bigint", nullable: false),
                content_type_id = table.Column<long>(type: "bigint", nullable: false),
                listener_id = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_appData_services_routing_v2", x => x.id);
            });

        // The three boolean switches are non-nullable and have no database default, so an insert
        // has to state each of them.
        migrationBuilder.CreateTable(
            name: "appData_services_settings_v2",
            schema: "public",
            columns: table => new
            {
                id = table.Column<long>(type: "bigint", nullable: false, defaultValueSql: "nextval('\"appData_sq_services_settings_v2_id\"')"),
                redirectHTTPS = table.Column<bool>(type: "boolean", nullable: false),
                forwardRequestIP = table.Column<bool>(type: "boolean", nullable: false),
                showErrorPage = table.Column<bool>(type: "boolean", nullable: false),
                fibernetwork_peers_idx = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_appData_services_settings_v2", x => x.id);
            });

        // None of the user columns is nullable or has a default other than id. A new row therefore
        // has to supply every field, and any string longer than 256 characters in the text columns
        // is rejected.
        migrationBuilder.CreateTable(
            name: "appData_users_v2",
            schema: "public",
            columns: table => new
            {
                id = table.Column<long>(type: "bigint", nullable: false, defaultValueSql: "nextval('\"appData_sq_users_v2_id\"')"),
                email = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                email_confirmed = table.Column<bool>(type: "boolean", nullable: false),
                salt = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                name = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                lastname = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                display_name = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                password_salt = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                password_hash = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                password_hash_db = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                password_lastupdate = table.Column<long>(type: "bigint", nullable: false),
                password_lastfailedcount = table.Column<int>(type: "integer", nullable: false),
                password_lastfailedtime = table.Column<long>(type: "bigint", nullable: false),
                password_expectpwdchange = table.Column<bool>(type: "boolean", nullable: false),
                permits_int = table.Column<long>(type: "bigint", nullable: false),
                flags_int = table.Column<long>(type: "bigint", nullable: false),
                last_activity = table.Column<long>(type: "bigint", nullable: false),
                userdata_theme = table.Column<int>(type: "integer", nullable: false),
                userdata_profile_picture_hash = table.Column<long>(type: "bigint", nullable: false),
                userdata_profile_picture_gender = table.Column<int>(type: "integer", nullable: false),
                userdata_profile_picture_namehash = table.Column<long>(type: "bigint", nullable: false),
                userdata_notifications_on_critical = table.Column<bool>(type: "boolean", nullable: false),
                userdata_notifications_suppress = table.Column<bool>(type: "boolean", nullable: false),
                userdata_notifications_delivery_email = table.Column<bool>(type: "boolean", nullable: false),
                userdata_notifications_delivery_sms = table.Column<bool>(type: "boolean", nullable: false),
                userdata_read_notifications = table.Column<long>(type: "bigint", nullable: false),
                userdata_last_exec_version = table.Column<long>(type: "bigint", nullable: false),
                userdata_page_options_developerMode = table.Column<bool>(type: "boolean", nullable: false)
            },
            constraints: table =>
            {
                // The id comes from appData_sq_users_v2_id, which starts at 1. Unlike services,
                // user ids are not kept above a floor.
                table.PrimaryKey("PK_appData_users_v2", x => x.id);
            });

        // The traffic table gets seven single-column indexes, one on listener_id and six on the
        // routeService columns. Each supports filtering rows by one value, and each also adds
        // write cost to every traffic insert.
        migrationBuilder.CreateIndex(
            name: "IX_appData_network_traffic_v2_listener_id",
            schema: "public",
            table: "appData_network_traffic_v2",
            column: "listener_id");

        migrationBuilder.CreateIndex(
            name: "IX_appData_network_traffic_v2_routeService_id",
            schema: "public",
            table: "appData_network_traffic_v2",
            column: "routeService_id");

        // The trailing ~ marks a name shortened to fit PostgreSQL's 63-byte identifier limit. Any
        // later code that renames or drops this index must use the shortened name exactly as
        // written here.
        migrationBuilder.CreateIndex(
            name: "IX_appData_network_traffic_v2_routeService_routing_content_ty~",
            schema: "public",
            table: "appData_network_traffic_v2",
            column: "routeService_routing_content_type_id");

        // This column is nullable. A PostgreSQL btree index still stores the null entries, so rows
        // without a host partition stay in the index.
        migrationBuilder.CreateIndex(
            name: "IX_appData_network_traffic_v2_routeService_routing_host_parti~",
            schema: "public",
            table: "appData_network_traffic_v2",
            column: "routeService_routing_host_partition_id");

        migrationBuilder.CreateIndex(
            name: "IX_appData_network_traffic_v2_routeService_routing_listener_i~",
            schema: "public",
            table: "appData_network_traffic_v2",
            column: "routeService_routing_listener_id");

        migrationBuilder.CreateIndex(
            name: "IX_appData_network_traffic_v2_routeService_routing_methods",
            schema: "public",
            table: "appData_network_traffic_v2",
            column: "routeService_routing_methods");

        migrationBuilder.CreateIndex(
            name: "IX_appData_network_traffic_v2_routeService_routing_path_parti~",
            schema: "public",
            table: "appData_network_traffic_v2",
            column: "routeService_routing_path_partition_id");

        // The five indexes on appData_services_v2 cover each of its id link columns, for lookups
        // by routing, settings, access or commands id. Since no foreign key is declared, these
        // indexes are the only database-side structure on those columns.
        migrationBuilder.CreateIndex(
            name: "IX_appData_services_v2_services_access_allow_id",
            schema: "public",
            table: "appData_services_v2",
            column: "services_access_allow_id");

        migrationBuilder.CreateIndex(
            name: "IX_appData_services_v2_services_access_deny_id",
            schema: "public",
            table: "appData_services_v2",
            column: "services_access_deny_id");

        migrationBuilder.CreateIndex(
            name: "IX_appData_services_v2_services_commands_id",
            schema: "public",
            table: "appData_services_v2",
            column: "services_commands_id");

        migrationBuilder.CreateIndex(
            name: "IX_appData_services_v2_services_routing_id",
            schema: "public",
            table: "appData_services_v2",
            column: "services_routing_id");

        migrationBuilder.CreateIndex(
            name: "IX_appData_services_v2_services_settings_id",
            schema: "public",
            table: "appData_services_v2",
            column: "services_settings_id");

        // Uniqueness is judged over all six columns together, with id first. Because id alone is
        // already unique under the primary key, two rows that repeat the other five values are
        // still accepted.
        migrationBuilder.CreateIndex(
            name: "IX_appData_services_routing_v2_id_host_partition_id_path_part~",
            schema: "public",
            table: "appData_services_routing_v2",
            columns: new[] { "id", "host_partition_id", "path_partition_id", "methods", "content_type_id", "listener_id" },
            unique: true);
    }

    /// <inheritdoc />
    private void Down_101(MigrationBuilder migrationBuilder)
    {
        // The tables are dropped before any sequence. Each id default depends on its sequence, and
        // PostgreSQL refuses to drop a sequence that a default still refers to unless CASCADE is
        // used.
        migrationBuilder.DropTable(
            name: "appData_network_traffic_v2",
            schema: "public");

        // Dropping a table also removes its primary key and the indexes created on it in Up_101,
        // so those indexes need no separate drop step.
        migrationBuilder.DropTable(
            name: "appData_services_v2",
            schema: "public");

        migrationBuilder.DropTable(
            name: "appData_services_access_allow_v2",
            schema: "public");

        migrationBuilder.DropTable(
            name: "appData_services_access_deny_v2",
            schema: "public");

        migrationBuilder.DropTable(
            name: "appData_services_commands_v2",
            schema: "public");

        migrationBuilder.DropTable(
            name: "appData_services_routing_v2",
            schema: "public");

        migrationBuilder.DropTable(
            name: "appData_services_settings_v2",
            schema: "public");

        // The users table goes last among the tables. Its id default is the final dependency on
        // appData_sq_users_v2_id, which is dropped at the end of this method.
        migrationBuilder.DropTable(
            name: "appData_users_v2",
            schema: "public");

        // At this point no column default refers to the sequences any more, so each drop succeeds.
        // The current counter values are lost, and running Up_101 again starts the services
        // sequence over at 100000 and the others at 1.
        migrationBuilder.DropSequence(
            name: "appData_sq_services_v2_id",
            schema: "public");

        migrationBuilder.DropSequence(
            name: "appData_sq_services_routing_v2_id",
            schema: "public");

        migrationBuilder.DropSequence(
            name: "appData_sq_services_settings_v2_id",
            schema: "public");

        migrationBuilder.DropSequence(
            name: "appData_sq_services_access_allow_v2_id",
            schema: "public");

        migrationBuilder.DropSequence(
            name: "appData_sq_services_access_deny_v2_id",
            schema: "public");

        migrationBuilder.DropSequence(
            name: "appData_sq_services_commands_v2_id",
            schema: "public");

        // This drops the last of the seven sequences, leaving none of the objects created by
        // Up_101 in the public schema.
        migrationBuilder.DropSequence(
            name: "appData_sq_users_v2_id",
            schema: "public");
    }
}
