/*
 * Builds the first PostgreSQL schema for the application-data database. Up_100 creates ten tables,
 * each keyed by a uuid id column, then adds indexes, and Down_100 drops the same ten tables. Both
 * are private members of the partial InitialSchema migration, so they run only when another member
 * of that class calls them with a MigrationBuilder. Inside Up_100, every CreateTable comes before
 * the CreateIndex calls because an index can only be built on a table that already exists. No
 * column declares a foreign key and no id has a database default, so the code that inserts a row
 * must supply the id itself.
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
        private void Up_100(MigrationBuilder migrationBuilder)
        {
            // Creates abuseprevention, where all nine columns, counters and timestamps alike, are
            // NOT NULL with no default. A raw SQL insert must therefore set every one of them or
            // PostgreSQL rejects the row. The int properties map to 32-bit integer, holding
            // -2147483648 to 2147483647, while lastmessagesent and expires are 64-bit bigint.
            migrationBuilder.CreateTable(
                name: "abuseprevention",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    lastmessagesent = table.Column<long>(type: "bigint", nullable: false),
                    failedattempts = table.Column<int>(type: "integer", nullable: false),
                    bannedtime = table.Column<int>(type: "integer", nullable: false),
                    bannedrepetetion = table.Column<int>(type: "integer", nullable: false),
                    lastmessageslot = table.Column<int>(type: "integer", nullable: false),
                    lastmessageslotcount = table.Column<int>(type: "integer", nullable: false),
                    lastbannedpenaltypertier = table.Column<int>(type: "integer", nullable: false),
                    expires = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Names the primary key constraint pk_abuseprevention. PostgreSQL backs it
                    // with a unique index of that name, so a second row with an existing id fails
                    // with a unique violation.
                    table.PrimaryKey("pk_abuseprevention", x => x.id);
                });

            // Creates apikeys, which mixes nullable and NOT NULL columns. apikey, commonname,
            // variables, CustomWeightEquation, reserved5 to reserved8 and the two bytea columns
            // accept NULL, as do reserved9 and TimesAccessed, while every other numeric column is
            // NOT NULL. Length limits count characters, so a 4096-character apikey fits and a
            // 4097-character one is refused. The migrations SQL generator quotes identifiers, so
            // CustomWeightEquation and TimesAccessed keep their capitals, and raw SQL must quote
            // them to reach them.
            migrationBuilder.CreateTable(
                name: "apikeys",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    lastupdate = table.Column<long>(type: "bigint", nullable: false),
                    strikes = table.Column<int>(type: "integer", nullable: false),
                    state = table.Column<int>(type: "integer", nullable: false),
                    errorcode = table.Column<int>(type: "integer", nullable: false),
                    reserved1 = table.Column<int>(type: "integer", nullable: false),
                    lasttry = table.Column<long>(type: "bigint", nullable: false),
                    apikey = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    reserved12 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    reserved13 = table.Column<int>(type: "integer", nullable: false),
                    reserved14 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    grace = table.Column<long>(type: "bigint", nullable: false),
                    permissions = table.Column<int>(type: "integer", nullable: false),
                    tokenversion = table.Column<int>(type: "integer", nullable: false),
                    reserved2 = table.Column<int>(type: "integer", nullable: false),
                    reserved3 = table.Column<int>(type: "integer", nullable: false),
                    commonname = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    reserved4 = table.Column<int>(type: "integer", nullable: false),
                    variables = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    CustomWeightEquation = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    reserved5 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    reserved6 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    reserved7 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    reserved8 = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    expires = table.Column<long>(type: "bigint", nullable: false),
                    reserved9 = table.Column<long>(type: "bigint", nullable: true),
                    reserved10 = table.Column<long>(type: "bigint", nullable: false),
                    reserved11 = table.Column<long>(type: "bigint", nullable: false),
                    ownerid = table.Column<long>(type: "bigint", nullable: false),
                    TimesAccessed = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // Keys apikeys on the uuid id. No defaultValueSql is given, so PostgreSQL will
                    // not generate an id and an insert without one fails the NOT NULL check.
                    table.PrimaryKey("pk_apikeys", x => x.id);
                });

            // Creates certificates, where every string column is NOT NULL: commonname,
            // alternativenamelist, acmeaccount, message, serial, thumbprint and reserved8 to
            // reserved10 must each hold a value or the insert fails. The bytea columns for
            // certificate, key and password material are the nullable ones, and errorcode is the
            // only nullable numeric column. Each bytea column carries maxLength 16777216 in the
            // model, but PostgreSQL's bytea type takes no length modifier, so the database itself
            // does not cap those values at that size.
            migrationBuilder.CreateTable(
                name: "certificates",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    requestid = table.Column<long>(type: "bigint", nullable: false),
                    commonname = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    reserved1 = table.Column<int>(type: "integer", nullable: false),
                    alternativenamelist = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    acmeaccount = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    message = table.Column<string>(type: "text", nullable: false),
                    state = table.Column<int>(type: "integer", nullable: false),
                    errorcode = table.Column<int>(type: "integer", nullable: true),
                    reserved2 = table.Column<int>(type: "integer", nullable: false),
                    tokenversion = table.Column<int>(type: "integer", nullable: false),
                    ownerid = table.Column<long>(type: "bigint", nullable: false),
                    reserved7 = table.Column<long>(type: "bigint", nullable: false),
                    conflictid = table.Column<long>(type: "bigint", nullable: false),
                    expires = table.Column<long>(type: "bigint", nullable: false),
                    reserved3 = table.Column<long>(type: "bigint", nullable: false),
                    lastupdate = table.Column<long>(type: "bigint", nullable: false),
                    lasttry = table.Column<long>(type: "bigint", nullable: false),
                    strikes = table.Column<int>(type: "integer", nullable: false),
                    reserved6 = table.Column<int>(type: "integer", nullable: false),
                    reserved4 = table.Column<long>(type: "bigint", nullable: false),
                    paymenttrackingid = table.Column<long>(type: "bigint", nullable: false),
                    reserved5 = table.Column<long>(type: "bigint", nullable: false),
                    cert = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    privatekey = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    accountprivatekey = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    accountpublickey = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    accountkeypassphrase = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    accountkeyid = table.Column<int>(type: "integer", nullable: false),
                    pfx = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    pfxhash = table.Column<int>(type: "integer", nullable: false),
                    pfxpassword = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    pfxlegacy = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    pfxlegacyhash = table.Column<int>(type: "integer", nullable: false),
                    pfxlegacypassword = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    jks = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    jkspassword = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    pkcs8 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    pkcs8password = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    p12 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    p12password = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    pkcs12 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    pkcs12password = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    cacert = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    chain = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    issuercertificate = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    pkcs7certificates = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    csr = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    csrprivatekey = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    csrprivatekeypassphrase = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    serial = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    thumbprint = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    reserved8 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    reserved9 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    reserved10 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    reserved11 = table.Column<int>(type: "integer", nullable: false),
                    reserved12 = table.Column<int>(type: "integer", nullable: false),
                    reserved13 = table.Column<int>(type: "integer", nullable: false),
                    reserved14 = table.Column<int>(type: "integer", nullable: false),
                    reserved15 = table.Column<int>(type: "integer", nullable: false),
                    reserved16 = table.Column<long>(type: "bigint", nullable: false),
                    reserved17 = table.Column<long>(type: "bigint", nullable: false),
                    reserved18 = table.Column<long>(type: "bigint", nullable: false),
                    reserved19 = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Names the certificates key pk_certificates. Because it is a uuid, ids can be
                    // generated by separate writers without a shared sequence.
                    table.PrimaryKey("pk_certificates", x => x.id);
                });

            // Creates filesystemobjectdelisthistory with the same seventeen columns, types, limits
            // and nullability as filesystemobjects below. A row can therefore be copied between
            // the two tables column for column with no conversion. A column added to one table and
            // not the other ends that one-to-one match.
            migrationBuilder.CreateTable(
                name: "filesystemobjectdelisthistory",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    itemid = table.Column<long>(type: "bigint", nullable: false),
                    requestdate = table.Column<long>(type: "bigint", nullable: false),
                    fileuniqueid = table.Column<Guid>(type: "uuid", nullable: false),
                    parentdirectoryid = table.Column<long>(type: "bigint", nullable: false),
                    name = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    metadata = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    recursive = table.Column<int>(type: "integer", nullable: false),
                    autoadd = table.Column<int>(type: "integer", nullable: false),
                    exts = table.Column<bool>(type: "boolean", nullable: false),
                    removalscheduled = table.Column<bool>(type: "boolean", nullable: false),
                    state = table.Column<int>(type: "integer", nullable: false),
                    lastmodificationdate = table.Column<long>(type: "bigint", nullable: false),
                    capacity = table.Column<long>(type: "bigint", nullable: false),
                    ownerid = table.Column<long>(type: "bigint", nullable: false),
                    tenantid = table.Column<long>(type: "bigint", nullable: false),
                    expires = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Names the key pk_filesystemobjectdelisthistory. Constraint names backed by
                    // an index share the schema namespace, which is why each table gets its own
                    // pk_ prefix plus table name.
                    table.PrimaryKey("pk_filesystemobjectdelisthistory", x => x.id);
                });

            // Creates filesystemobjects with two uuid columns. id is the key, while fileuniqueid
            // is a plain NOT NULL column with no unique constraint, so the database accepts
            // repeated fileuniqueid values. exts and removalscheduled are PostgreSQL boolean,
            // while recursive and autoadd are integer. name may hold up to 262144 characters and
            // metadata up to 1024.
            migrationBuilder.CreateTable(
                name: "filesystemobjects",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    itemid = table.Column<long>(type: "bigint", nullable: false),
                    requestdate = table.Column<long>(type: "bigint", nullable: false),
                    fileuniqueid = table.Column<Guid>(type: "uuid", nullable: false),
                    parentdirectoryid = table.Column<long>(type: "bigint", nullable: false),
                    name = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    metadata = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    recursive = table.Column<int>(type: "integer", nullable: false),
                    autoadd = table.Column<int>(type: "integer", nullable: false),
                    exts = table.Column<bool>(type: "boolean", nullable: false),
                    removalscheduled = table.Column<bool>(type: "boolean", nullable: false),
                    state = table.Column<int>(type: "integer", nullable: false),
                    lastmodificationdate = table.Column<long>(type: "bigint", nullable: false),
                    capacity = table.Column<long>(type: "bigint", nullable: false),
                    ownerid = table.Column<long>(type: "bigint", nullable: false),
                    tenantid = table.Column<long>(type: "bigint", nullable: false),
                    expires = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Names the key pk_filesystemobjects.
                    table.PrimaryKey("pk_filesystemobjects", x => x.id);
                });

            // Creates insights, with every column NOT NULL. objecttype and ip are limited to 256
            // characters, objectname to 262144. downloads and downloadedbytes are bigint, so any
            // C# long written to them fits, while version and options are 32-bit integer.
            migrationBuilder.CreateTable(
                name: "insights",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    itemid = table.Column<long>(type: "bigint", nullable: false),
                    version = table.Column<int>(type: "integer", nullable: false),
                    objecttype = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    timestamp = table.Column<long>(type: "bigint", nullable: false),
                    objectname = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    ip = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    downloads = table.Column<long>(type: "bigint", nullable: false),
                    downloadedbytes = table.Column<long>(type: "bigint", nullable: false),
                    options = table.Column<int>(type: "integer", nullable: false),
                    expires = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Names the key pk_insights.
                    table.PrimaryKey("pk_insights", x => x.id);
                });

            // Creates ipblacklist. ip is stored as character varying(256) rather than a PostgreSQL
            // inet type, so the database does not check address syntax and compares addresses as
            // plain strings. apikeyid is a bigint on which no foreign key is declared, so the
            // schema does not link a blacklist row to any row elsewhere.
            migrationBuilder.CreateTable(
                name: "ipblacklist",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    itemid = table.Column<long>(type: "bigint", nullable: false),
                    ip = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    bannedtime = table.Column<int>(type: "integer", nullable: false),
                    comment = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    clientcname = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    historyid = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    apikeyid = table.Column<long>(type: "bigint", nullable: false),
                    regionscount = table.Column<int>(type: "integer", nullable: false),
                    reserved2 = table.Column<int>(type: "integer", nullable: false),
                    expires = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Names the key pk_ipblacklist.
                    table.PrimaryKey("pk_ipblacklist", x => x.id);
                });

            // Creates ipblacklisthistory with the same eleven columns, types and limits as
            // ipblacklist. Copying a row from one table to the other therefore maps each column
            // directly, and both tables must change together to keep that true.
            migrationBuilder.CreateTable(
                name: "ipblacklisthistory",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    itemid = table.Column<long>(type: "bigint", nullable: false),
                    ip = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    bannedtime = table.Column<int>(type: "integer", nullable: false),
                    comment = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    clientcname = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    historyid = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    apikeyid = table.Column<long>(type: "bigint", nullable: false),
                    regionscount = table.Column<int>(type: "integer", nullable: false),
                    reserved2 = table.Column<int>(type: "integer", nullable: false),
                    expires = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Names the key pk_ipblacklisthistory.
                    table.PrimaryKey("pk_ipblacklisthistory", x => x.id);
                });

            // Creates loadbalanceractions, the one table here without an expires column. It holds
            // pairs of columns whose names differ only in case, such as actiontimestamp and
            // actiontimeStamp, lastupdate and LastUpdate, or status and Status. Because the
            // generated SQL quotes identifiers, PostgreSQL keeps each pair as two separate NOT
            // NULL columns, and an insert must fill both. action is unbounded text, and reserved1
            // to reserved4 take up to 262144 characters each.
            migrationBuilder.CreateTable(
                name: "loadbalanceractions",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    action = table.Column<string>(type: "text", nullable: false),
                    reserved1 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    reserved2 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    reserved3 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    reserved4 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    actiontimestamp = table.Column<long>(type: "bigint", nullable: false),
                    lastupdate = table.Column<long>(type: "bigint", nullable: false),
                    reserved5 = table.Column<long>(type: "bigint", nullable: false),
                    reserved6 = table.Column<long>(type: "bigint", nullable: false),
                    status = table.Column<int>(type: "integer", nullable: false),
                    reserved7 = table.Column<int>(type: "integer", nullable: false),
                    reserved8 = table.Column<int>(type: "integer", nullable: false),
                    reserved9 = table.Column<int>(type: "integer", nullable: false),
                    actiontimeStamp = table.Column<long>(type: "bigint", nullable: false),
                    LastUpdate = table.Column<long>(type: "bigint", nullable: false),
                    Reserved5 = table.Column<long>(type: "bigint", nullable: false),
                    Reserved6 = table.Column<long>(type: "bigint", nullable: false),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    Reserved7 = table.Column<int>(type: "integer", nullable: false),
                    Reserved8 = table.Column<int>(type: "integer", nullable: false),
                    Reserved9 = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // Names the key pk_loadbalanceractions.
                    table.PrimaryKey("pk_loadbalanceractions", x => x.id);
                });

            // Creates usersessions, where sessionid is a NOT NULL string of up to 256 characters
            // alongside the uuid id. itemid, ownerid, serviceid, apikeyid, regionid and nodeid are
            // plain bigint columns with no foreign keys. creationdate, activationdate,
            // lastactivitydate and expires are bigint too, so their units are fixed only by the
            // code that writes them.
            migrationBuilder.CreateTable(
                name: "usersessions",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    sessionid = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    itemid = table.Column<long>(type: "bigint", nullable: false),
                    ownerid = table.Column<long>(type: "bigint", nullable: false),
                    serviceid = table.Column<long>(type: "bigint", nullable: false),
                    apikeyid = table.Column<long>(type: "bigint", nullable: false),
                    regionid = table.Column<long>(type: "bigint", nullable: false),
                    nodeid = table.Column<long>(type: "bigint", nullable: false),
                    state = table.Column<int>(type: "integer", nullable: false),
                    creationdate = table.Column<long>(type: "bigint", nullable: false),
                    activationdate = table.Column<long>(type: "bigint", nullable: false),
                    lastactivitydate = table.Column<long>(type: "bigint", nullable: false),
                    expires = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Names the key pk_usersessions.
                    table.PrimaryKey("pk_usersessions", x => x.id);
                });

            // Creates the unique index idx_abuseprevention_id on id. PostgreSQL keeps indexes in
            // the same schema namespace as tables, so this name, like the nine index names below,
            // must not clash with any table or other index.
            migrationBuilder.CreateIndex(
                name: "idx_abuseprevention_id",
                table: "abuseprevention",
                column: "id",
                unique: true);

            // Adds the unique index for apikeys. When an insert or update reuses an existing id,
            // the whole statement fails and writes nothing.
            migrationBuilder.CreateIndex(
                name: "idx_apikeys_id",
                table: "apikeys",
                column: "id",
                unique: true);

            // Adds the unique index for certificates. Its name ends in _unique, unlike
            // idx_apikeys_id, so code that later drops or renames it must use this exact spelling.
            migrationBuilder.CreateIndex(
                name: "idx_certificates_id_unique",
                table: "certificates",
                column: "id",
                unique: true);

            // Adds the unique index for filesystemobjectdelisthistory. Uniqueness is checked per
            // table, so the same id can exist once here and once in filesystemobjects.
            migrationBuilder.CreateIndex(
                name: "idx_filesystemobjectdelisthistory_id_unique",
                table: "filesystemobjectdelisthistory",
                column: "id",
                unique: true);

            // Adds the unique index for filesystemobjects. It constrains id only, leaving itemid
            // and fileuniqueid free to repeat.
            migrationBuilder.CreateIndex(
                name: "idx_filesystemobjects_id_unique",
                table: "filesystemobjects",
                column: "id",
                unique: true);

            // Adds the unique index for insights on id. The other insights columns, such as ip or
            // objectname, stay unindexed.
            migrationBuilder.CreateIndex(
                name: "idx_insights_id_unique",
                table: "insights",
                column: "id",
                unique: true);

            // Adds the unique index for ipblacklist. The ip column is not indexed, so two rows for
            // the same address are both accepted.
            migrationBuilder.CreateIndex(
                name: "idx_ipblacklist_id_unique",
                table: "ipblacklist",
                column: "id",
                unique: true);

            // Adds the unique index for ipblacklisthistory, separate from the ipblacklist one. An
            // id may therefore appear once in each of the two tables.
            migrationBuilder.CreateIndex(
                name: "idx_ipblacklisthistory_id_unique",
                table: "ipblacklisthistory",
                column: "id",
                unique: true);

            // Adds the unique index for loadbalanceractions on id.
            migrationBuilder.CreateIndex(
                name: "idx_loadbalanceractions_id",
                table: "loadbalanceractions",
                column: "id",
                unique: true);

            // Creates sessionid_index without unique: true, so it is a plain B-tree index. Lookups
            // by sessionid can use it, yet two rows with the same sessionid are both stored.
            // usersessions is the one table that gets no separate unique index on id.
            migrationBuilder.CreateIndex(
                name: "sessionid_index",
                table: "usersessions",
                column: "sessionid");
        }

        /// <inheritdoc />
        private void Down_100(MigrationBuilder migrationBuilder)
        {
            // Drops the ten tables Up_100 created. DROP TABLE also removes each table's primary
            // key and indexes, so no DropIndex calls are needed. None of the tables created in
            // Up_100 declares a foreign key, so the order of these drops does not matter. All
            // stored rows are lost.
            migrationBuilder.DropTable(
                name: "abuseprevention");

            // Dropping apikeys discards the stored key strings and both bytea columns along with
            // the table.
            migrationBuilder.DropTable(
                name: "apikeys");

            // Dropping certificates deletes every stored certificate, key and password bytea
            // value. Running Up_100 again recreates the table empty.
            migrationBuilder.DropTable(
                name: "certificates");

            // Drops filesystemobjectdelisthistory together with
            // idx_filesystemobjectdelisthistory_id_unique.
            migrationBuilder.DropTable(
                name: "filesystemobjectdelisthistory");

            // Drops filesystemobjects. Its matching history table is dropped by a separate call,
            // so each table goes away on its own.
            migrationBuilder.DropTable(
                name: "filesystemobjects");

            // Drops insights along with its download counters.
            migrationBuilder.DropTable(
                name: "insights");

            // Drops ipblacklist and its unique id index.
            migrationBuilder.DropTable(
                name: "ipblacklist");

            // Drops ipblacklisthistory, separately from ipblacklist.
            migrationBuilder.DropTable(
                name: "ipblacklisthistory");

            // Dropping loadbalanceractions removes both the lower-case and the mixed-case column
            // sets in one step.
            migrationBuilder.DropTable(
                name: "loadbalanceractions");

            // Dropping usersessions also removes sessionid_index, the only non-unique index Up_100
            // created.
            migrationBuilder.DropTable(
                name: "usersessions");
        }
    }
}
