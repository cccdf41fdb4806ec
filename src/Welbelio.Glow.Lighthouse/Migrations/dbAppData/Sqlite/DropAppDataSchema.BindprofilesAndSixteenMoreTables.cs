/*
 * Creates and drops seventeen SQLite tables through EF Core's MigrationBuilder. Up_160 makes one
 * CreateTable call per table and ends with one index. Down_160 makes one DropTable call for each
 * of the same seventeen tables. Both methods are private members of the partial DropAppDataSchema
 * migration, so they run only when another member of that class passes them its builder. Only
 * bindmatches declares a foreign key, a cascading one to matchguobjects, and that fixes the order
 * in both directions: matchguobjects is created before bindmatches, and bindmatches is dropped
 * before matchguobjects. With #nullable disable, column nullability comes only from each nullable:
 * argument, never from the C# types.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_160(MigrationBuilder migrationBuilder)
        {
            // Each CreateTable call only records an operation on the builder, and the SQL is
            // produced later from that list in call order. Every column states its SQLite storage
            // type: Guid ids become TEXT, and bool flags such as disable and upnp become INTEGER
            // holding 0 or 1. The maxLength values, such as 4096 for lasturl and 32 for domain,
            // live only in the model. SQLite does not enforce lengths on TEXT, so longer strings
            // are stored unless the application rejects them first.
            migrationBuilder.CreateTable(
                name: "bindprofiles",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false),
                    profileid = table.Column<int>(type: "INTEGER", nullable: false),
                    enabledbind = table.Column<int>(type: "INTEGER", nullable: false),
                    schedulefrom = table.Column<int>(type: "INTEGER", nullable: false),
                    lasturl = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    lastuserip = table.Column<long>(type: "INTEGER", nullable: false),
                    domain = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    forceurl = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    rationame = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    forcebwup = table.Column<int>(type: "INTEGER", nullable: false),
                    disablerecording = table.Column<long>(type: "INTEGER", nullable: true),
                    bind2port = table.Column<long>(type: "INTEGER", nullable: true),
                    bindtohostrecord = table.Column<string>(type: "TEXT", nullable: true),
                    disable = table.Column<bool>(type: "INTEGER", nullable: false),
                    upnp = table.Column<bool>(type: "INTEGER", nullable: false),
                    createtime = table.Column<long>(type: "INTEGER", nullable: false),
                    publicpassword = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    sentbytes = table.Column<long>(type: "INTEGER", nullable: false),
                    suspendtime = table.Column<long>(type: "INTEGER", nullable: true),
                    created = table.Column<long>(type: "INTEGER", nullable: false),
                    receivedbytes = table.Column<long>(type: "INTEGER", nullable: false),
                    scheduleto = table.Column<long>(type: "INTEGER", nullable: false),
                    lastconnectioncreatetime = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The Guid id is the only key. Neither profileid nor any other int column is
                    // unique or indexed, so several rows may share a profileid and lookups by it
                    // scan the table. lastconnectioncreatetime is a DateTime kept as TEXT, while
                    // createtime, created, suspendtime and scheduleto are INTEGER, so comparing it
                    // with them needs a conversion first.
                    table.PrimaryKey("PK_bindprofiles", x => x.id);
                });

            // Several NOT NULL columns have defaults. timestampstart, timestampfinish,
            // timestampreceverd, protocol, flags, uamuser and used_pipelining default to 0, and
            // requestedfile and host have a text default. An INSERT that leaves these out still
            // meets the constraint. Every other column except user_agent is NOT NULL with no
            // default, so an insert that omits one of them fails.
            migrationBuilder.CreateTable(
                name: "connectionstbl",
                columns: table => new
                {
                    uniqueid = table.Column<Guid>(type: "TEXT", nullable: false),
                    bindprofile = table.Column<int>(type: "INTEGER", nullable: false),
                    bindid = table.Column<int>(type: "INTEGER", nullable: false),
                    issecure = table.Column<bool>(type: "INTEGER", nullable: false),
                    timestampstart = table.Column<long>(type: "INTEGER", nullable: false, defaultValue: 0L),
                    timestampfinish = table.Column<long>(type: "INTEGER", nullable: false, defaultValue: 0L),
                    timestampconnectionlocallyestablished = table.Column<long>(type: "INTEGER", nullable: false),
                    timestampconnectiongloballyestablished = table.Column<long>(type: "INTEGER", nullable: false),
                    timestampreceverd = table.Column<long>(type: "INTEGER", nullable: false, defaultValue: 0L),
                    timestamploctrigger = table.Column<long>(type: "INTEGER", nullable: false),
                    timestamphttpreqfinish = table.Column<long>(type: "INTEGER", nullable: false),
                    timestamphttpreqfwdended = table.Column<long>(type: "INTEGER", nullable: false),
                    timestamphttpresfinish = table.Column<long>(type: "INTEGER", nullable: false),
                    timestamphttpresfwdended = table.Column<long>(type: "INTEGER", nullable: false),
                    timestamphttpssttacked = table.Column<long>(type: "INTEGER", nullable: false),
                    timestamphttpssuccess = table.Column<long>(type: "INTEGER", nullable: false),
                    requesttypeid = table.Column<int>(type: "INTEGER", nullable: false),
                    requestedfile = table.Column<string>(type: "TEXT", nullable: false, defaultValue: ""),
                    serviceflags = table.Column<long>(type: "INTEGER", nullable: false),
                    sizerecvd = table.Column<long>(type: "INTEGER", nullable: false),
                    sizesent = table.Column<long>(type: "INTEGER", nullable: false),
                    ip = table.Column<long>(type: "INTEGER", nullable: false),
                    psid = table.Column<int>(type: "INTEGER", nullable: false),
                    asn = table.Column<long>(type: "INTEGER", nullable: false),
                    user_agent = table.Column<string>(type: "TEXT", nullable: true),
                    status = table.Column<int>(type: "INTEGER", nullable: false),
                    protocol = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0),
                    port = table.Column<int>(type: "INTEGER", nullable: false),
                    objectprofileid = table.Column<int>(type: "INTEGER", nullable: false),
                    uamuser = table.Column<long>(type: "INTEGER", nullable: false, defaultValue: 0L),
                    used_pipelining = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0),
                    bytes_total = table.Column<long>(type: "INTEGER", nullable: false),
                    bytes_recvd = table.Column<long>(type: "INTEGER", nullable: false),
                    bytes_sent = table.Column<long>(type: "INTEGER", nullable: false),
                    host = table.Column<string>(type: "TEXT", nullable: false, defaultValue: ""),
                    flags = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0),
                    default_flags = table.Column<int>(type: "INTEGER", nullable: false),
                    ext_flags = table.Column<int>(type: "INTEGER", nullable: false),
                    flag_01 = table.Column<bool>(type: "INTEGER", nullable: false),
                    flag_02 = table.Column<bool>(type: "INTEGER", nullable: false),
                    flag_03 = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // uniqueid is a Guid key stored as TEXT. bindprofile, bindid and
                    // objectprofileid are plain ints with no foreign key, so the database ties
                    // them to no other table, and deleting rows elsewhere leaves connection rows
                    // untouched.
                    table.PrimaryKey("PK_connectionstbl", x => x.uniqueid);
                });

            // revision defaults to 1 when an insert omits it; the other fip tables and
            // matchguobjects use the same default. from_int and to_int are NOT NULL while
            // from_string and to_string accept null, so every row holds integer values even when
            // it also carries the text ones.
            migrationBuilder.CreateTable(
                name: "fipbindfilters",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false, defaultValue: 1L),
                    profile = table.Column<int>(type: "INTEGER", nullable: false),
                    type = table.Column<int>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    mask = table.Column<int>(type: "INTEGER", nullable: false),
                    direction = table.Column<long>(type: "INTEGER", nullable: false),
                    from_int = table.Column<long>(type: "INTEGER", nullable: false),
                    to_int = table.Column<long>(type: "INTEGER", nullable: false),
                    from_string = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    to_string = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    port = table.Column<long>(type: "INTEGER", nullable: false),
                    port2 = table.Column<long>(type: "INTEGER", nullable: false),
                    protocol = table.Column<int>(type: "INTEGER", nullable: false),
                    urllike = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the Guid id alone, so the same profile, type and name may repeat
                    // across rows. name is limited to 1024 only in the model.
                    table.PrimaryKey("PK_fipbindfilters", x => x.id);
                });

            // A group row holds only a profile number and a required name. It shares the profile
            // column with fipbindfilters, but no key joins the two tables.
            migrationBuilder.CreateTable(
                name: "fipbindfiltersgroups",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false, defaultValue: 1L),
                    profile = table.Column<int>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    // Because the key is id, two groups may share the same profile and name.
                    table.PrimaryKey("PK_fipbindfiltersgroups", x => x.id);
                });

            // The group column is a Guid kept as TEXT, with no foreign key and no index. The
            // database therefore does not check that it names an existing fipbindfiltersgroups
            // row, and removing a group leaves its items behind. group is an SQL keyword; EF Core
            // quotes identifiers in the SQL it generates, so it works as a column name.
            migrationBuilder.CreateTable(
                name: "fipbindfiltersgroupsitems",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false, defaultValue: 1L),
                    group = table.Column<Guid>(type: "TEXT", nullable: false),
                    type = table.Column<int>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    value = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: false),
                    value2 = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true)
                },
                constraints: table =>
                {
                    // value is required and value2 may be null, and both are capped at 2048 only
                    // in the model.
                    table.PrimaryKey("PK_fipbindfiltersgroupsitems", x => x.id);
                });

            // This table is keyed by the mac number itself rather than by a Guid.
            migrationBuilder.CreateTable(
                name: "fipbindmac",
                columns: table => new
                {
                    mac = table.Column<long>(type: "INTEGER", nullable: false),
                    depperbind = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Each mac value can appear at most once. Inserting a second row with the same
                    // mac fails with a primary key violation rather than adding a row.
                    table.PrimaryKey("PK_fipbindmac", x => x.mac);
                });

            // This table has the same six columns as wlanbwprofiles and is keyed by the int
            // bwprofileid. The two tables share no constraint, so the same bwprofileid may exist
            // in both with different speeds.
            migrationBuilder.CreateTable(
                name: "fipbwprofiles",
                columns: table => new
                {
                    bwprofileid = table.Column<int>(type: "INTEGER", nullable: false),
                    speedup = table.Column<int>(type: "INTEGER", nullable: false),
                    speeddown = table.Column<int>(type: "INTEGER", nullable: false),
                    bwcustomizable = table.Column<bool>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    itemssp = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false)
                },
                constraints: table =>
                {
                    // bwprofileid is the caller-visible key here, so callers address these rows by
                    // that int rather than by a generated Guid.
                    table.PrimaryKey("PK_fipbwprofiles", x => x.bwprofileid);
                });

            // Apart from id and the defaulted revision, all fifteen columns are NOT NULL ints
            // without defaults, so an insert has to supply every one of them.
            migrationBuilder.CreateTable(
                name: "fipbwspeeds",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false, defaultValue: 1L),
                    profile = table.Column<int>(type: "INTEGER", nullable: false),
                    speedup = table.Column<int>(type: "INTEGER", nullable: false),
                    speeddown = table.Column<int>(type: "INTEGER", nullable: false),
                    burstup = table.Column<int>(type: "INTEGER", nullable: false),
                    burstdown = table.Column<int>(type: "INTEGER", nullable: false),
                    burstthresholdup = table.Column<int>(type: "INTEGER", nullable: false),
                    burstthresholddown = table.Column<int>(type: "INTEGER", nullable: false),
                    bursttimeup = table.Column<int>(type: "INTEGER", nullable: false),
                    bursttimedown = table.Column<int>(type: "INTEGER", nullable: false),
                    priority = table.Column<int>(type: "INTEGER", nullable: false),
                    limitattimeup = table.Column<int>(type: "INTEGER", nullable: false),
                    limitattimedown = table.Column<int>(type: "INTEGER", nullable: false),
                    limitattimeday = table.Column<int>(type: "INTEGER", nullable: false),
                    limitattimenight = table.Column<int>(type: "INTEGER", nullable: false),
                    poolid = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the Guid id, so several speed rows may carry the same profile or
                    // poolid.
                    table.PrimaryKey("PK_fipbwspeeds", x => x.id);
                });

            // revision has no default here, unlike the fip tables, so inserts must set it. The
            // same holds for bindprofiles, profilert, radiusserver, timeprofiles and uamusers.
            migrationBuilder.CreateTable(
                name: "hotspotbindprofiles",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false),
                    profileid = table.Column<int>(type: "INTEGER", nullable: false),
                    bindid = table.Column<int>(type: "INTEGER", nullable: false),
                    enabled = table.Column<int>(type: "INTEGER", nullable: false),
                    defaultprofile = table.Column<int>(type: "INTEGER", nullable: false),
                    maxappbuffersize = table.Column<int>(type: "INTEGER", nullable: false),
                    maxnormalbuffersize = table.Column<int>(type: "INTEGER", nullable: false),
                    maxidleappbuffersize = table.Column<int>(type: "INTEGER", nullable: false),
                    maxidlenormalbuffersize = table.Column<int>(type: "INTEGER", nullable: false),
                    cacheentrymaxage = table.Column<int>(type: "INTEGER", nullable: false),
                    trustx_forwarded_for = table.Column<int>(type: "INTEGER", nullable: false),
                    flags = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // enabled, defaultprofile and trustx_forwarded_for are declared as int rather
                    // than bool, so the column accepts any integer, not only 0 and 1.
                    table.PrimaryKey("PK_hotspotbindprofiles", x => x.id);
                });

            // Created before bindmatches, whose foreign key points at matchguobjects.id, so the
            // referenced table already exists when that constraint is written. The builder emits
            // operations in call order, so moving this block below bindmatches would reverse that.
            migrationBuilder.CreateTable(
                name: "matchguobjects",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false, defaultValue: 1L),
                    name = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    type = table.Column<int>(type: "INTEGER", nullable: false),
                    X_param1 = table.Column<long>(type: "INTEGER", nullable: false),
                    X_param2 = table.Column<long>(type: "INTEGER", nullable: false),
                    number = table.Column<long>(type: "INTEGER", nullable: false),
                    user_id = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The Guid id is the principal key for bindmatches.matchguobjid. Deleting a
                    // row here also deletes the bindmatches rows that point at it.
                    table.PrimaryKey("PK_matchguobjects", x => x.id);
                });

            // user is an SQL keyword used as a column name, and the quoted identifiers in the
            // generated SQL let it through.
            migrationBuilder.CreateTable(
                name: "profilert",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false),
                    time = table.Column<long>(type: "INTEGER", nullable: false),
                    user = table.Column<long>(type: "INTEGER", nullable: false),
                    rtlimit = table.Column<long>(type: "INTEGER", nullable: false),
                    ltlimit = table.Column<long>(type: "INTEGER", nullable: false),
                    rtpriority = table.Column<long>(type: "INTEGER", nullable: false),
                    ltpriority = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // All eight columns are NOT NULL and none has a default, so an insert must
                    // provide each one.
                    table.PrimaryKey("PK_profilert", x => x.id);
                });

            // ipv4, ipv6_1 and ipv6_2 are three independent 64-bit INTEGER columns. admsg is
            // capped at 129 only in the model. The five bool options are stored as 0 or 1 next to
            // a separate int flags column.
            migrationBuilder.CreateTable(
                name: "radiusserver",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    ipv4 = table.Column<long>(type: "INTEGER", nullable: false),
                    ipv6_1 = table.Column<long>(type: "INTEGER", nullable: false),
                    ipv6_2 = table.Column<long>(type: "INTEGER", nullable: false),
                    radiusserv = table.Column<int>(type: "INTEGER", nullable: false),
                    osv7radiusmod = table.Column<int>(type: "INTEGER", nullable: false),
                    osv6radiusmod = table.Column<int>(type: "INTEGER", nullable: false),
                    mplsvrf = table.Column<int>(type: "INTEGER", nullable: false),
                    mplsvpls = table.Column<int>(type: "INTEGER", nullable: false),
                    osv7nasport = table.Column<int>(type: "INTEGER", nullable: false),
                    osv6nasport = table.Column<int>(type: "INTEGER", nullable: false),
                    authport = table.Column<int>(type: "INTEGER", nullable: false),
                    authtimeout = table.Column<int>(type: "INTEGER", nullable: false),
                    authtries = table.Column<int>(type: "INTEGER", nullable: false),
                    acctport = table.Column<int>(type: "INTEGER", nullable: false),
                    acctinterval = table.Column<int>(type: "INTEGER", nullable: false),
                    admsg = table.Column<string>(type: "TEXT", maxLength: 129, nullable: false),
                    reqclgrusername = table.Column<bool>(type: "INTEGER", nullable: false),
                    onauthcheckhotspotidle = table.Column<bool>(type: "INTEGER", nullable: false),
                    useinteriminupdate = table.Column<bool>(type: "INTEGER", nullable: false),
                    onauthdebug = table.Column<bool>(type: "INTEGER", nullable: false),
                    addtoblackonfails = table.Column<bool>(type: "INTEGER", nullable: false),
                    flags = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the Guid id, so name does not have to be unique across servers.
                    table.PrimaryKey("PK_radiusserver", x => x.id);
                });

            // days is an int stored next to seven bool columns, day_0 through day_6. The schema
            // does not tie them together, so keeping them consistent is up to the code that writes
            // the row.
            migrationBuilder.CreateTable(
                name: "timeprofiles",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    timein = table.Column<int>(type: "INTEGER", nullable: false),
                    timeout = table.Column<int>(type: "INTEGER", nullable: false),
                    days = table.Column<int>(type: "INTEGER", nullable: false),
                    flags = table.Column<int>(type: "INTEGER", nullable: false),
                    day_0 = table.Column<bool>(type: "INTEGER", nullable: false),
                    day_1 = table.Column<bool>(type: "INTEGER", nullable: false),
                    day_2 = table.Column<bool>(type: "INTEGER", nullable: false),
                    day_3 = table.Column<bool>(type: "INTEGER", nullable: false),
                    day_4 = table.Column<bool>(type: "INTEGER", nullable: false),
                    day_5 = table.Column<bool>(type: "INTEGER", nullable: false),
                    day_6 = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // timein and timeout are plain NOT NULL ints with no check between them, so
                    // the database accepts any pair of values.
                    table.PrimaryKey("PK_timeprofiles", x => x.id);
                });

            // decimal columns are stored as TEXT by the SQLite provider, and SQLite compares TEXT
            // as strings. For example, 10 sorts before 9 because the character '1' precedes '9',
            // so numeric ordering or sums over these columns must be done after reading them.
            // credit_time is a double stored as REAL, which SQLite does compare numerically.
            migrationBuilder.CreateTable(
                name: "uamuser_credits",
                columns: table => new
                {
                    user_id = table.Column<long>(type: "INTEGER", nullable: false),
                    credit_type = table.Column<long>(type: "INTEGER", nullable: false),
                    credit_sent = table.Column<decimal>(type: "TEXT", nullable: false, defaultValue: 0m),
                    credit_recv = table.Column<decimal>(type: "TEXT", nullable: false, defaultValue: 0m),
                    credit_total = table.Column<decimal>(type: "TEXT", nullable: false, defaultValue: 0m),
                    credit_time = table.Column<double>(type: "REAL", nullable: false, defaultValue: 0.0)
                },
                constraints: table =>
                {
                    // The composite key allows one row per (user_id, credit_type) pair. For
                    // example, user 7 may hold rows for credit types 1 and 2, but inserting a
                    // second (7, 1) fails. There is no foreign key to uamusers.
                    table.PrimaryKey("PK_uamuser_credits", x => new { x.user_id, x.credit_type });
                });

            // publicpassword, prefferedrationame, lastactiontype and timesfill are nullable yet
            // have defaults. The default fills in only when an insert omits the column; an
            // explicit NULL is still stored as NULL.
            migrationBuilder.CreateTable(
                name: "uamusers",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false),
                    uid = table.Column<long>(type: "INTEGER", nullable: false),
                    uuid = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    email = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    password = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    publicpassword = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true, defaultValue: ""),
                    activationkey = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    lastaction = table.Column<long>(type: "INTEGER", nullable: false),
                    lastactiontype = table.Column<int>(type: "INTEGER", nullable: true, defaultValue: 0),
                    lastactionip = table.Column<long>(type: "INTEGER", nullable: false),
                    sentbytes = table.Column<long>(type: "INTEGER", nullable: false),
                    recvdbytes = table.Column<long>(type: "INTEGER", nullable: false),
                    created = table.Column<long>(type: "INTEGER", nullable: false),
                    prefferedprofile = table.Column<int>(type: "INTEGER", nullable: false),
                    prefferedrationame = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true, defaultValue: ""),
                    role = table.Column<int>(type: "INTEGER", nullable: false),
                    isgroup = table.Column<bool>(type: "INTEGER", nullable: false),
                    groupid = table.Column<long>(type: "INTEGER", nullable: false),
                    timeprofile = table.Column<int>(type: "INTEGER", nullable: false),
                    latency = table.Column<long>(type: "INTEGER", nullable: false),
                    jitter = table.Column<long>(type: "INTEGER", nullable: false),
                    useclientid = table.Column<bool>(type: "INTEGER", nullable: true),
                    timesfill = table.Column<long>(type: "INTEGER", nullable: true, defaultValue: 1L),
                    pinnedhost = table.Column<long>(type: "INTEGER", nullable: true),
                    persistlogin = table.Column<long>(type: "INTEGER", nullable: true),
                    disableconcurx = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // id is the only key, and uid, uuid and email carry no unique constraint or
                    // index here, so the database allows repeated values in them. useclientid,
                    // pinnedhost, persistlogin and disableconcurx are nullable with no default, so
                    // omitting them stores NULL.
                    table.PrimaryKey("PK_uamusers", x => x.id);
                });

            // This table is laid out the same way as fipbwprofiles, with the same types and
            // model-only length caps on name and itemssp.
            migrationBuilder.CreateTable(
                name: "wlanbwprofiles",
                columns: table => new
                {
                    bwprofileid = table.Column<int>(type: "INTEGER", nullable: false),
                    speedup = table.Column<int>(type: "INTEGER", nullable: false),
                    speeddown = table.Column<int>(type: "INTEGER", nullable: false),
                    bwcustomizable = table.Column<bool>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    itemssp = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false)
                },
                constraints: table =>
                {
                    // bwprofileid is the key, so each profile number appears at most once in this
                    // table.
                    table.PrimaryKey("PK_wlanbwprofiles", x => x.bwprofileid);
                });

            // Created last, after matchguobjects, because it holds the schema's only foreign key.
            // matchguobjid is a Guid stored as TEXT, matching the TEXT id of matchguobjects. Its
            // maxLength has no effect in SQLite.
            migrationBuilder.CreateTable(
                name: "bindmatches",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision = table.Column<long>(type: "INTEGER", nullable: false, defaultValue: 1L),
                    profile = table.Column<int>(type: "INTEGER", nullable: false),
                    type = table.Column<int>(type: "INTEGER", nullable: false),
                    field = table.Column<int>(type: "INTEGER", nullable: false),
                    matchguobjid = table.Column<Guid>(type: "TEXT", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    // The key is id alone, so many bindmatches rows may reference the same
                    // matchguobjects row.
                    table.PrimaryKey("PK_bindmatches", x => x.id);
                    // When SQLite foreign-key enforcement is on, an insert whose matchguobjid
                    // names no existing object is rejected. Deleting a matchguobjects row also
                    // deletes every bindmatches row with that matchguobjid; for example, removing
                    // object A removes both of two rows that reference A.
                    table.ForeignKey(
                        name: "FK_bindmatches_matchguobjects_matchguobjid",
                        column: x => x.matchguobjid,
                        principalTable: "matchguobjects",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQLite does not index foreign-key columns by itself. This index lets lookups by
            // matchguobjid, including the child search each cascade delete runs, avoid scanning
            // all of bindmatches. It comes after the CreateTable above because it targets that
            // table.
            migrationBuilder.CreateIndex(
                name: "IX_bindmatches_matchguobjid",
                table: "bindmatches",
                column: "matchguobjid");
        }

        /// <inheritdoc />
        private void Down_160(MigrationBuilder migrationBuilder)
        {
            // Drops run in call order. Nothing references bindprofiles, so it can go first.
            // DropTable removes the table together with all its rows.
            migrationBuilder.DropTable(
                name: "bindprofiles");

            // bindmatches is dropped before matchguobjects so the child leaves before its
            // principal. With enforcement on, dropping matchguobjects first would delete its rows
            // and cascade into bindmatches.
            migrationBuilder.DropTable(
                name: "bindmatches");

            // None of the remaining tables has a foreign key to another, so their relative drop
            // order does not matter.
            migrationBuilder.DropTable(
                name: "connectionstbl");

            migrationBuilder.DropTable(
                name: "fipbindfilters");

            migrationBuilder.DropTable(
                name: "fipbindfiltersgroups");

            migrationBuilder.DropTable(
                name: "fipbindfiltersgroupsitems");

            migrationBuilder.DropTable(
                name: "fipbindmac");

            migrationBuilder.DropTable(
                name: "fipbwprofiles");

            migrationBuilder.DropTable(
                name: "fipbwspeeds");

            migrationBuilder.DropTable(
                name: "hotspotbindprofiles");

            // bindmatches is already gone at this point, so no row refers to matchguobjects when
            // it is dropped.
            migrationBuilder.DropTable(
                name: "matchguobjects");

            migrationBuilder.DropTable(
                name: "profilert");

            migrationBuilder.DropTable(
                name: "radiusserver");

            migrationBuilder.DropTable(
                name: "timeprofiles");

            // uamuser_credits has no foreign key to uamusers, so dropping it before or after that
            // table makes no difference.
            migrationBuilder.DropTable(
                name: "uamuser_credits");

            migrationBuilder.DropTable(
                name: "uamusers");

            // This is the last drop. Each of the seventeen tables that Up_160 creates has exactly
            // one DropTable here, so running both methods in turn returns the schema to where it
            // began.
            migrationBuilder.DropTable(
                name: "wlanbwprofiles");
        }
    }
}
