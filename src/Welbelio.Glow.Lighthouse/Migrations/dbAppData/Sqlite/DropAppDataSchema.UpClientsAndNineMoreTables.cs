/*
 * Up_137 queues creation of ten SQLite tables on the given MigrationBuilder, in the order written,
 * as one step of the DropAppDataSchema migration. It only records CreateTable operations; the
 * SQLite provider turns them into SQL when the migration is applied. Each table keeps its types
 * within SQLite's storage classes: Guid and DateTime as TEXT, bool, int and long as INTEGER, and
 * byte arrays as BLOB. The tables are independent except for AiMessages, whose foreign key points
 * at Users. Users is therefore queued just before AiMessages, and that order has to stay if the
 * calls are rearranged.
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
        private void Up_137(MigrationBuilder migrationBuilder)
        {
            // Clients is keyed by a Guid stored as TEXT. No value generator is declared here, so
            // each insert has to supply the id. Every non-nullable column has no database default,
            // so an insert that leaves out, say, bytes_sent fails with a NOT NULL error. The
            // maxLength values are not part of the emitted type "TEXT", so SQLite itself will
            // store longer strings in server_external_ip, hostname and the other limited columns.
            // last_heartbeat is the only DateTime column; EF Core's SQLite provider writes it as
            // formatted text, while the other time-like columns here are plain integers.
            migrationBuilder.CreateTable(
                name: "Clients",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    secret_key = table.Column<long>(type: "INTEGER", nullable: false),
                    version = table.Column<int>(type: "INTEGER", nullable: false),
                    last_updated = table.Column<int>(type: "INTEGER", nullable: false),
                    is_server_discovered = table.Column<int>(type: "INTEGER", nullable: false),
                    server_external_ip = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    last_connection = table.Column<long>(type: "INTEGER", nullable: false),
                    assigned_external_address = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    internal_server_address = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    assigned_external_dns = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    external_server_port = table.Column<int>(type: "INTEGER", nullable: false),
                    internal_server_port = table.Column<long>(type: "INTEGER", nullable: true),
                    internal_https_port = table.Column<long>(type: "INTEGER", nullable: true),
                    remote_ip = table.Column<string>(type: "TEXT", nullable: true),
                    enabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    is_https_enabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    session_secret = table.Column<long>(type: "INTEGER", nullable: false),
                    hostname = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    internal_h2c_port = table.Column<long>(type: "INTEGER", nullable: false),
                    last_disconnection = table.Column<long>(type: "INTEGER", nullable: true),
                    bytes_sent = table.Column<long>(type: "INTEGER", nullable: false),
                    bytes_received = table.Column<long>(type: "INTEGER", nullable: false),
                    requests_count = table.Column<long>(type: "INTEGER", nullable: false),
                    last_heartbeat = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is on the TEXT id. Two rows whose Guids differ only in
                    // letter case compare as different keys under SQLite's default binary
                    // collation. The provider always writes a Guid in a single fixed format, so
                    // this matters only for rows written by other tools.
                    table.PrimaryKey("PK_Clients", x => x.id);
                });

            // GameroomMapFiles stores each file's contents directly in the row. file_bytes holds
            // the file data and map_bitmap holds image data, and both are NOT NULL BLOBs, so an
            // empty byte array is accepted but a null one is rejected. allocated_space and
            // file_size are separate long columns, and nothing in the schema ties them together or
            // to the BLOB length. Description and Author are the only nullable text columns
            // besides encoded_string.
            migrationBuilder.CreateTable(
                name: "GameroomMapFiles",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    encoded_string = table.Column<string>(type: "TEXT", nullable: true),
                    md5_hash = table.Column<string>(type: "TEXT", maxLength: 44, nullable: false),
                    sha256_hash = table.Column<string>(type: "TEXT", maxLength: 44, nullable: false),
                    name = table.Column<string>(type: "TEXT", nullable: false),
                    file_path = table.Column<string>(type: "TEXT", nullable: false),
                    map_bitmap = table.Column<byte[]>(type: "BLOB", nullable: false),
                    file_bytes = table.Column<byte[]>(type: "BLOB", nullable: false),
                    allocated_space = table.Column<long>(type: "INTEGER", nullable: false),
                    file_size = table.Column<long>(type: "INTEGER", nullable: false),
                    last_updated = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    Author = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The Guid id is the row identity, and any foreign key aimed at this table by
                    // default would reference it.
                    table.PrimaryKey("PK_GameroomMapFiles", x => x.id);
                    // The alternate key makes md5_hash unique within this table. A second insert
                    // carrying an md5_hash already present fails even when its id differs, so the
                    // same map file content cannot be stored twice under two ids. sha256_hash has
                    // no such constraint, so only the MD5 column enforces uniqueness. Because it
                    // is an alternate key rather than a plain unique index, EF Core can also use
                    // md5_hash as the target of a relationship.
                    table.UniqueConstraint("AK_GameroomMapFiles_md5_hash", x => x.md5_hash);
                });

            // GameroomPluginPackages has the same file-storage columns as GameroomMapFiles, minus
            // map_bitmap, plus a NOT NULL auto_install flag stored as INTEGER 0 or 1. The whole
            // package content lives in file_bytes inside the row.
            migrationBuilder.CreateTable(
                name: "GameroomPluginPackages",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    encoded_string = table.Column<string>(type: "TEXT", nullable: true),
                    md5_hash = table.Column<string>(type: "TEXT", maxLength: 44, nullable: false),
                    sha256_hash = table.Column<string>(type: "TEXT", maxLength: 44, nullable: false),
                    name = table.Column<string>(type: "TEXT", nullable: false),
                    file_path = table.Column<string>(type: "TEXT", nullable: false),
                    file_bytes = table.Column<byte[]>(type: "BLOB", nullable: false),
                    allocated_space = table.Column<long>(type: "INTEGER", nullable: false),
                    file_size = table.Column<long>(type: "INTEGER", nullable: false),
                    last_updated = table.Column<int>(type: "INTEGER", nullable: false),
                    auto_install = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // As with the other file tables, the Guid id has to come from the application
                    // on insert.
                    table.PrimaryKey("PK_GameroomPluginPackages", x => x.id);
                    // Uniqueness of md5_hash holds per table only. The same package hash can
                    // appear once here and once in each of the two plugin package tables that
                    // follow without any conflict. A repeat within this table is rejected at
                    // insert time.
                    table.UniqueConstraint("AK_GameroomPluginPackages_md5_hash", x => x.md5_hash);
                });

            // GameroomServerPluginPackages repeats the GameroomPluginPackages column set exactly.
            // Keeping them in separate tables means a row here and a row there never share a key
            // space or a uniqueness check.
            migrationBuilder.CreateTable(
                name: "GameroomServerPluginPackages",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    encoded_string = table.Column<string>(type: "TEXT", nullable: true),
                    md5_hash = table.Column<string>(type: "TEXT", maxLength: 44, nullable: false),
                    sha256_hash = table.Column<string>(type: "TEXT", maxLength: 44, nullable: false),
                    name = table.Column<string>(type: "TEXT", nullable: false),
                    file_path = table.Column<string>(type: "TEXT", nullable: false),
                    file_bytes = table.Column<byte[]>(type: "BLOB", nullable: false),
                    allocated_space = table.Column<long>(type: "INTEGER", nullable: false),
                    file_size = table.Column<long>(type: "INTEGER", nullable: false),
                    last_updated = table.Column<int>(type: "INTEGER", nullable: false),
                    auto_install = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is named PK_GameroomServerPluginPackages. Constraint names include
                    // the table name so that the three identical package tables do not collide in
                    // the database.
                    table.PrimaryKey("PK_GameroomServerPluginPackages", x => x.id);
                    // A duplicate md5_hash is rejected only within this table. For example, hash H
                    // stored here and also in GameroomPluginPackages is allowed, but a second row
                    // with H here fails.
                    table.UniqueConstraint("AK_GameroomServerPluginPackages_md5_hash", x => x.md5_hash);
                });

            // GlowClientPluginPackages is the third table with the shared package layout. Changing
            // a column in one of these three tables leaves the other two as they are, since
            // nothing in the schema links them.
            migrationBuilder.CreateTable(
                name: "GlowClientPluginPackages",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    encoded_string = table.Column<string>(type: "TEXT", nullable: true),
                    md5_hash = table.Column<string>(type: "TEXT", maxLength: 44, nullable: false),
                    sha256_hash = table.Column<string>(type: "TEXT", maxLength: 44, nullable: false),
                    name = table.Column<string>(type: "TEXT", nullable: false),
                    file_path = table.Column<string>(type: "TEXT", nullable: false),
                    file_bytes = table.Column<byte[]>(type: "BLOB", nullable: false),
                    allocated_space = table.Column<long>(type: "INTEGER", nullable: false),
                    file_size = table.Column<long>(type: "INTEGER", nullable: false),
                    last_updated = table.Column<int>(type: "INTEGER", nullable: false),
                    auto_install = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The Guid primary key follows the same supplied-by-caller rule as the other
                    // package tables.
                    table.PrimaryKey("PK_GlowClientPluginPackages", x => x.id);
                    // This is the last of the four md5_hash alternate keys in this method. Each
                    // one is scoped to its own table.
                    table.UniqueConstraint("AK_GlowClientPluginPackages_md5_hash", x => x.md5_hash);
                });

            // Reports is the first table with a database-generated key. The Autoincrement
            // annotation makes the SQLite provider emit INTEGER PRIMARY KEY AUTOINCREMENT. Ids
            // then only grow and are never reused: after rows 1 to 5 exist and row 5 is deleted,
            // the next insert gets 6, not 5. maxLength limits such as 34 on title or 65536 on
            // unique_string are not enforced by SQLite on TEXT columns. report_status defaults to
            // the text {} when an insert leaves the column out, but an explicit NULL is still
            // accepted because the column is nullable.
            migrationBuilder.CreateTable(
                name: "Reports",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    uniquer = table.Column<int>(type: "INTEGER", nullable: false),
                    version = table.Column<int>(type: "INTEGER", nullable: false),
                    report_type = table.Column<int>(type: "INTEGER", nullable: false),
                    additional = table.Column<int>(type: "INTEGER", nullable: false),
                    user_id = table.Column<long>(type: "INTEGER", nullable: false),
                    item_id = table.Column<long>(type: "INTEGER", nullable: false),
                    title = table.Column<string>(type: "TEXT", maxLength: 34, nullable: false),
                    content = table.Column<string>(type: "TEXT", maxLength: 2560, nullable: true),
                    reporter_ip = table.Column<string>(type: "TEXT", maxLength: 16, nullable: false),
                    reporter_username = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    reporter_id = table.Column<long>(type: "INTEGER", nullable: false),
                    unique_notification_id = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    reporter_token1 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    reporter_token2 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    unique_string = table.Column<string>(type: "TEXT", maxLength: 65536, nullable: false),
                    translation_key = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    url_address = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: false),
                    category = table.Column<string>(type: "TEXT", nullable: true),
                    language = table.Column<int>(type: "INTEGER", nullable: false),
                    reply_of = table.Column<long>(type: "INTEGER", nullable: false),
                    report_image_name = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    report_image = table.Column<byte[]>(type: "BLOB", maxLength: 512, nullable: true),
                    report_rating = table.Column<int>(type: "INTEGER", nullable: false),
                    report_status = table.Column<string>(type: "TEXT", nullable: true, defaultValue: "{}")
                },
                constraints: table =>
                {
                    // The PK sits on the autoincrement id, which also makes id an alias for
                    // SQLite's rowid.
                    table.PrimaryKey("PK_Reports", x => x.id);
                });

            // ServerLogEntries also gets an autoincrementing id, so log rows receive increasing
            // ids in insert order and a deleted id is never reused. user_id and target_id are
            // plain NOT NULL integers with no foreign key declared. Log rows can therefore refer
            // to ids that have no matching row, and they are not removed when such rows go away.
            // details, remark and fallback_element are the only nullable columns.
            migrationBuilder.CreateTable(
                name: "ServerLogEntries",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    log_entry_type = table.Column<int>(type: "INTEGER", nullable: false),
                    transaction_type = table.Column<int>(type: "INTEGER", nullable: false),
                    user_id = table.Column<long>(type: "INTEGER", nullable: false),
                    user_ip = table.Column<string>(type: "TEXT", maxLength: 15, nullable: false),
                    user_resources_used = table.Column<long>(type: "INTEGER", nullable: false),
                    extras = table.Column<long>(type: "INTEGER", nullable: false),
                    user_resources_before = table.Column<long>(type: "INTEGER", nullable: false),
                    user_resources_after = table.Column<long>(type: "INTEGER", nullable: false),
                    iron_used = table.Column<long>(type: "INTEGER", nullable: false),
                    gold_used = table.Column<long>(type: "INTEGER", nullable: false),
                    gems_used = table.Column<long>(type: "INTEGER", nullable: false),
                    fallback_element = table.Column<string>(type: "TEXT", nullable: true),
                    last_updated = table.Column<int>(type: "INTEGER", nullable: false),
                    target_id = table.Column<long>(type: "INTEGER", nullable: false),
                    details = table.Column<string>(type: "TEXT", nullable: true),
                    remark = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Apart from the primary key on id, no index or constraint is created for this
                    // table.
                    table.PrimaryKey("PK_ServerLogEntries", x => x.id);
                });

            // Settings uses a long id without the Autoincrement annotation. If an insert omits id,
            // SQLite assigns one past the current largest rowid, so the id of a deleted top row
            // can be handed out again; callers that set id themselves get exactly what they pass.
            // Only id is constrained: two rows may share the same key, and no uniqueness is
            // enforced on key, server_id, member_id or user_role_id. key is limited to 32
            // characters in the model but not by SQLite. The is_*_setting flags are independent
            // NOT NULL integers, so the schema allows any combination of them to be set at once.
            migrationBuilder.CreateTable(
                name: "Settings",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false),
                    uniquer = table.Column<int>(type: "INTEGER", nullable: false),
                    version = table.Column<int>(type: "INTEGER", nullable: false),
                    key = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    value = table.Column<string>(type: "TEXT", nullable: false),
                    req_password = table.Column<int>(type: "INTEGER", nullable: false),
                    priority = table.Column<int>(type: "INTEGER", nullable: false),
                    client_version = table.Column<long>(type: "INTEGER", nullable: false),
                    platform = table.Column<long>(type: "INTEGER", nullable: false),
                    expires_at = table.Column<int>(type: "INTEGER", nullable: false),
                    linked_id = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    linked_misc = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    is_settings_setting = table.Column<bool>(type: "INTEGER", nullable: false),
                    is_ui_settings_setting = table.Column<bool>(type: "INTEGER", nullable: false),
                    is_user_setting = table.Column<bool>(type: "INTEGER", nullable: false),
                    server_id = table.Column<long>(type: "INTEGER", nullable: false),
                    token = table.Column<string>(type: "TEXT", maxLength: 96, nullable: true),
                    is_userTimeline_Setting = table.Column<bool>(type: "INTEGER", nullable: false),
                    is_member_setting = table.Column<bool>(type: "INTEGER", nullable: false),
                    member_id = table.Column<long>(type: "INTEGER", nullable: false),
                    is_user_role_setting = table.Column<bool>(type: "INTEGER", nullable: false),
                    user_role_id = table.Column<long>(type: "INTEGER", nullable: false),
                    max_uses = table.Column<int>(type: "INTEGER", nullable: false),
                    current_usage = table.Column<int>(type: "INTEGER", nullable: false),
                    performed_at = table.Column<long>(type: "INTEGER", nullable: false),
                    temporary = table.Column<bool>(type: "INTEGER", nullable: false),
                    last_updated = table.Column<int>(type: "INTEGER", nullable: false),
                    max_uses_remark = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The single-column primary key on id is the only integrity rule declared for
                    // Settings.
                    table.PrimaryKey("PK_Settings", x => x.id);
                });
            // Users also uses a long id without AUTOINCREMENT, with the same id reuse behaviour as
            // Settings when inserts omit it. Entries that pass name: to Column separate the C#
            // member name from the column created. For example, LastInfoTimestamps becomes the
            // column last_info_timestamps, and RegistrationDate becomes registration_date. The
            // lowercase names are what SQL sees and what the foreign key from AiMessages and any
            // raw query must use. username, password, and the NOT NULL numeric and flag columns
            // have no defaults, so every insert must provide them.
            migrationBuilder.CreateTable(
                name: "Users",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false),
                    uniquer = table.Column<int>(type: "INTEGER", nullable: false),
                    version = table.Column<int>(type: "INTEGER", nullable: false),
                    perm_level = table.Column<int>(type: "INTEGER", nullable: false),
                    username = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    allow_login_others_to_view_edit = table.Column<string>(type: "TEXT", maxLength: 2, nullable: true),
                    alliance_id = table.Column<long>(type: "INTEGER", nullable: false),
                    association_code = table.Column<string>(type: "TEXT", maxLength: 9, nullable: true),
                    backup_email = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    AssociationCode = table.Column<string>(type: "TEXT", nullable: true),
                    BackupEmail = table.Column<string>(type: "TEXT", nullable: true),
                    devices = table.Column<string>(type: "TEXT", maxLength: 8192, nullable: true),
                    email = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    email_verified = table.Column<bool>(type: "INTEGER", nullable: false),
                    resources = table.Column<long>(type: "INTEGER", nullable: false),
                    LastInfoTimestamps = table.Column<string>(name: "last_info_timestamps", type: "TEXT", maxLength: 2048, nullable: true),
                    last_login = table.Column<int>(type: "INTEGER", nullable: false),
                    last_updated = table.Column<int>(type: "INTEGER", nullable: false),
                    password = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    premium = table.Column<int>(type: "INTEGER", nullable: false),
                    premium_until = table.Column<int>(type: "INTEGER", nullable: false),
                    priority = table.Column<int>(type: "INTEGER", nullable: false),
                    RegistrationDate = table.Column<int>(name: "registration_date", type: "INTEGER", nullable: false),
                    RegistrationIP = table.Column<string>(name: "registration_ip", type: "TEXT", maxLength: 15, nullable: true),
                    server_id = table.Column<long>(type: "INTEGER", nullable: false),
                    premium_status = table.Column<long>(type: "INTEGER", nullable: false),
                    password_reset_requested_at = table.Column<int>(type: "INTEGER", nullable: false),
                    enabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    favorites = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    language = table.Column<int>(type: "INTEGER", nullable: false),
                    settings = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    LastOwnerName = table.Column<string>(name: "last_owner_name", type: "TEXT", maxLength: 64, nullable: true)
                },
                constraints: table =>
                {
                    // This primary key is the principal column that FK_AiMessages_Users_entity_id
                    // refers to. Users must therefore exist, with id as its key, for that foreign
                    // key to be satisfiable.
                    table.PrimaryKey("PK_Users", x => x.id);
                });
            // AiMessages has a long id without AUTOINCREMENT, a NOT NULL entity_id that references
            // Users, and a set of nullable text columns limited to 64 characters in the model. The
            // lang_ai_* columns are listed out of numeric order and with gaps, and each one is
            // simply a separate nullable column. Their order in this list affects only the column
            // order in the created table, not lookup by name.
            migrationBuilder.CreateTable(
                name: "AiMessages",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false),
                    uniquer = table.Column<int>(type: "INTEGER", nullable: false),
                    version = table.Column<int>(type: "INTEGER", nullable: false),
                    perm_level = table.Column<int>(type: "INTEGER", nullable: false),
                    category = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    context = table.Column<string>(type: "TEXT", nullable: true),
                    entity_id = table.Column<long>(type: "INTEGER", maxLength: 64, nullable: false),
                    last_updated = table.Column<int>(type: "INTEGER", nullable: false),
                    lang_ai_message_004 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_005 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_006 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_007 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_008 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_009 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_010 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_011 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_012 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_013 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_014 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_000 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_001 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_002 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_message_003 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_reason_1000 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_reason_1001 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_reason_1002 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_reason_1003 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_reason_1004 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_reason_1005 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_reason_1008 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_reason_998 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_reason_999 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_000 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_001 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_002 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_003 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_004 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_005 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_006 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_007 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_008 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_998 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    lang_ai_status_999 = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is on AiMessages.id alone, so several messages can point at
                    // the same user through entity_id.
                    table.PrimaryKey("PK_AiMessages", x => x.id);
                    // The foreign key ties entity_id to Users.id with ON DELETE CASCADE. Deleting
                    // user 7 removes every AiMessages row whose entity_id is 7. While foreign key
                    // enforcement is on for the connection, inserting a message whose entity_id
                    // has no matching user fails. SQLite applies both rules only when enforcement
                    // is enabled on that connection; otherwise the reference goes unchecked.
                    table.ForeignKey(
                        name: "FK_AiMessages_Users_entity_id",
                        column: x => x.entity_id,
                        principalTable: "Users",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
