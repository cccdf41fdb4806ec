/*
 * Adds four PostgreSQL tables to the app-data schema through Entity Framework Core migration
 * operations: per-account image data, account profiles, deployment history records and per-fiber
 * deployment info. Up_62 only queues CreateTable operations on the supplied MigrationBuilder, and
 * the tables are created when the migration is applied. The four tables are independent: no
 * foreign keys or indexes are declared in these statements. Each column's SQL type is given
 * explicitly, so the generated DDL uses those type strings as written.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Takes the builder the migration is being built with and adds four CreateTable operations
        /// to it, in the order written; nothing touches the database until the builder's operations
        /// are run.
        /// </summary>
        private void Up_62(MigrationBuilder migrationBuilder)
        {
            // Keyed on account_uuid alone, so each account has at most one row here. The original
            // image and the small and medium thumbnails each carry their own bytes, width, height,
            // content type and md5 columns. Every column except the key is nullable, so a row can
            // exist for an account with no image stored.
            migrationBuilder.CreateTable(
                name: "t_account_data",
                columns: table => new
                {
                    account_uuid = table.Column<Guid>(type: "uuid", nullable: false),
                    user_profile_image = table.Column<byte[]>(type: "bytea", nullable: true),
                    user_profile_image_width = table.Column<int>(type: "integer", nullable: true),
                    user_profile_image_height = table.Column<int>(type: "integer", nullable: true),
                    user_profile_image_md5 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    user_profile_image_content_type = table.Column<string>(type: "text", nullable: true),
                    user_profile_image_thumbnail_small = table.Column<byte[]>(type: "bytea", nullable: true),
                    user_profile_image_thumbnail_small_width = table.Column<int>(type: "integer", nullable: true),
                    user_profile_image_thumbnail_small_height = table.Column<int>(type: "integer", nullable: true),
                    user_profile_image_thumbnail_small_content_type = table.Column<string>(type: "text", nullable: true),
                    user_profile_image_thumbnail_small_md5 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    user_profile_image_thumbnail_medium = table.Column<byte[]>(type: "bytea", nullable: true),
                    user_profile_image_thumbnail_medium_width = table.Column<int>(type: "integer", nullable: true),
                    user_profile_image_thumbnail_medium_height = table.Column<int>(type: "integer", nullable: true),
                    user_profile_image_thumbnail_medium_content_type = table.Column<string>(type: "text", nullable: true),
                    user_profile_image_thumbnail_medium_md5 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true)
                },
                constraints: table =>
                {
                    // The key column has no value-generation annotation, so every insert must
                    // supply account_uuid itself.
                    table.PrimaryKey("PK_t_account_data", x => x.account_uuid);
                });

            // The key is a generated integer id, not account_uuid, and these statements declare no
            // unique constraint on account_uuid, so several profile rows can hold the same
            // account_uuid. DataJSON and Key are mixed-case names; Npgsql quotes identifiers, so
            // they keep their case and raw SQL must quote them.
            migrationBuilder.CreateTable(
                name: "t_account_profile",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    account_uuid = table.Column<Guid>(type: "uuid", nullable: false),
                    first_name = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    last_name = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    city = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    country = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    DataJSON = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    Key = table.Column<int>(type: "integer", nullable: true)
                },
                constraints: table =>
                {
                    // IdentityByDefaultColumn makes id GENERATED BY DEFAULT AS IDENTITY: inserts
                    // that omit id get the next sequence value, while an explicit id is still
                    // accepted but does not advance the sequence.
                    table.PrimaryKey("PK_t_account_profile", x => x.id);
                });

            // Holds one row per deployment record, with two version numbers each stored as four
            // integer part columns, plus a separate protocol_version string. The comment and log
            // columns are typed plain bytea, so their maxLength of 16777216 (2^24 bytes) stays in
            // the model and is not a limit inside PostgreSQL. Times and sizes are bigint.
            // completed_timestamp and revoked_timestamp are the only nullable bigint columns, so a
            // row can be written before those values exist.
            migrationBuilder.CreateTable(
                name: "t_deployment_history",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    deployment_index = table.Column<long>(type: "bigint", nullable: false),
                    versionp1 = table.Column<int>(type: "integer", nullable: false),
                    versionp2 = table.Column<int>(type: "integer", nullable: false),
                    versionp3 = table.Column<int>(type: "integer", nullable: false),
                    versionp4 = table.Column<int>(type: "integer", nullable: false),
                    fiber_id = table.Column<long>(type: "bigint", nullable: false),
                    tag = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    comment = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    state = table.Column<int>(type: "integer", nullable: false),
                    log = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    package_size = table.Column<long>(type: "bigint", nullable: false),
                    protocol_versionp1 = table.Column<int>(type: "integer", nullable: false),
                    protocol_versionp2 = table.Column<int>(type: "integer", nullable: false),
                    protocol_versionp3 = table.Column<int>(type: "integer", nullable: false),
                    protocol_versionp4 = table.Column<int>(type: "integer", nullable: false),
                    protocol_version = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    deployment_type = table.Column<int>(type: "integer", nullable: false),
                    description = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    notes = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    platform = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    architecture = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    package_hash = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    deployed_by = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    created_timestamp = table.Column<long>(type: "bigint", nullable: false),
                    completed_timestamp = table.Column<long>(type: "bigint", nullable: true),
                    uploaded_bytes = table.Column<long>(type: "bigint", nullable: false),
                    total_bytes = table.Column<long>(type: "bigint", nullable: false),
                    duration = table.Column<long>(type: "bigint", nullable: false),
                    revoked_timestamp = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The uuid key has no identity annotation, so the database does not generate
                    // it and the insert must provide a value.
                    table.PrimaryKey("PK_t_deployment_history", x => x.id);
                });

            // Unlike t_deployment_history, every column here is declared non-nullable, so each
            // insert must supply all of them, including the comment bytes and all eight
            // version-part strings. The version parts are varchar(1024) text here rather than
            // integers, so they compare as strings: "10" sorts before "9". deployment_index and
            // fiber_id are integer here, not bigint as in t_deployment_history.
            migrationBuilder.CreateTable(
                name: "t_deployment_history_fiber_info",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    comment = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: false),
                    deployment_index = table.Column<int>(type: "integer", nullable: false),
                    fiber_id = table.Column<int>(type: "integer", nullable: false),
                    fiber_version = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    protocol_id = table.Column<int>(type: "integer", nullable: false),
                    protocol_version = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    fiber_versionp1 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    fiber_versionp2 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    fiber_versionp3 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    fiber_versionp4 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    protocol_versionp1 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    protocol_versionp2 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    protocol_versionp3 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    protocol_versionp4 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    // The surrogate identity id is the only key, and no uniqueness is declared on
                    // fiber_id or deployment_index, so repeated combinations of them are allowed.
                    table.PrimaryKey("PK_t_deployment_history_fiber_info", x => x.id);
                });
        }
    }
}
