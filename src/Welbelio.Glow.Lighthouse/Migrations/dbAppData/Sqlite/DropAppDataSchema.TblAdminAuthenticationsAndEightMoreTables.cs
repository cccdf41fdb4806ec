/*
 * Builds nine SQLite tables that share one 30-column layout, and drops them again. Each table has
 * a Guid key stored as TEXT, 19 INTEGER columns, 8 length-capped TEXT columns and 2 BLOB columns.
 * Up_79 queues one CreateTable operation per table on the MigrationBuilder it receives, and
 * Down_79 queues one DropTable for each of the same nine names, so the two undo each other as long
 * as their name lists stay in step. No foreign keys or indexes are declared between the tables, so
 * each table stands alone and queue order only sets statement order. The builder only records
 * operations; the database is touched only when the queued operations are turned into SQL and run.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        private void Up_79(MigrationBuilder migrationBuilder)
        {
            // The property names of the anonymous object become the column names as written, so
            // RequestGUID and the leading underscore of _UnMigratedData keep their exact spelling
            // in SQL. Of the 30 columns, 18 are declared nullable: false and become NOT NULL, so
            // every insert must give them a value. The other 12 (Path, Response, the second BLOB,
            // the six Request text fields, ResponsePrintOutput, RequestLogTime and
            // _UnMigratedData) accept NULL. Each of the nine tables carries its own copy of this
            // list, so a column change made here reaches only tbl_AdminAuthentications.
            migrationBuilder.CreateTable(
                name: "tbl_AdminAuthentications",
                columns: table => new
                {
                    RequestGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    CheckoutCounter = table.Column<long>(type: "INTEGER", nullable: false),
                    ExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ExecutionTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    UnixTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    Path = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Response = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseNumberOfHologramFunctionCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfHologramFunctionCall = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseTotalHologramFunctionCallExecutionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ResponseNumberOfGCCollections = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseNumberOfRequestCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfRequestCall = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseTotalRequestExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponsePrintOutput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ResponseTotalReturnCallExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestMethod = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestPath = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestQueryString = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestBody = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestForm = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    RequestHeaders = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    RequestLocalPort = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestLogTime = table.Column<long>(type: "INTEGER", nullable: true),
                    RequestCertificateEffectiveDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateExpirationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateValidityPeriod = table.Column<long>(type: "INTEGER", nullable: false),
                    _UnMigratedData = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers the single column RequestGUID, and the constraint is named
                    // after the table. A second row with an equal RequestGUID is rejected by the
                    // database with a uniqueness error rather than overwriting the first row.
                    table.PrimaryKey("PK_tbl_AdminAuthentications", x => x.RequestGUID);
                });

            // Both int and long properties map to the same INTEGER type here. SQLite stores any
            // integer in up to 8 bytes, so the int/long split exists only on the .NET side. In
            // this table, 10 columns such as ExecutionTime are int and 9 columns such as
            // CheckoutCounter and UnixTimestamp are long. The database accepts any 64-bit value in
            // an int column, so the narrower range is a rule of the .NET mapping, not of the
            // table.
            migrationBuilder.CreateTable(
                name: "tbl_AdminRequests",
                columns: table => new
                {
                    RequestGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    CheckoutCounter = table.Column<long>(type: "INTEGER", nullable: false),
                    ExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ExecutionTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    UnixTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    Path = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Response = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseNumberOfHologramFunctionCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfHologramFunctionCall = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseTotalHologramFunctionCallExecutionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ResponseNumberOfGCCollections = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseNumberOfRequestCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfRequestCall = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseTotalRequestExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponsePrintOutput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ResponseTotalReturnCallExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestMethod = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestPath = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestQueryString = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestBody = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestForm = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    RequestHeaders = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    RequestLocalPort = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestLogTime = table.Column<long>(type: "INTEGER", nullable: true),
                    RequestCertificateEffectiveDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateExpirationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateValidityPeriod = table.Column<long>(type: "INTEGER", nullable: false),
                    _UnMigratedData = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // Because the key column is TEXT, SQLite compares keys as text using its
                    // default binary collation, which is case-sensitive. For example, the same
                    // Guid written once in upper case and once in lower case would count as two
                    // distinct keys and both rows would be accepted.
                    table.PrimaryKey("PK_tbl_AdminRequests", x => x.RequestGUID);
                });

            // SQLite does not enforce declared lengths on TEXT or BLOB, so each maxLength here is
            // model metadata rather than a database-side check. The text limits range from 32
            // characters (RequestQueryString, RequestBody) through 256, 1024 and 4096 up to 262144
            // characters (RequestMethod, RequestPath). The two byte[] columns allow 16777216
            // bytes, which is 16 × 1024 × 1024. Changing one of these values here alters only this
            // table's metadata.
            migrationBuilder.CreateTable(
                name: "tbl_AdminResponses",
                columns: table => new
                {
                    RequestGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    CheckoutCounter = table.Column<long>(type: "INTEGER", nullable: false),
                    ExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ExecutionTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    UnixTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    Path = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Response = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseNumberOfHologramFunctionCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfHologramFunctionCall = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseTotalHologramFunctionCallExecutionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ResponseNumberOfGCCollections = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseNumberOfRequestCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfRequestCall = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseTotalRequestExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponsePrintOutput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ResponseTotalReturnCallExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestMethod = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestPath = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestQueryString = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestBody = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestForm = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    RequestHeaders = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    RequestLocalPort = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestLogTime = table.Column<long>(type: "INTEGER", nullable: true),
                    RequestCertificateEffectiveDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateExpirationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateValidityPeriod = table.Column<long>(type: "INTEGER", nullable: false),
                    _UnMigratedData = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // SQLite treats a primary key on a non-INTEGER column as a unique constraint
                    // on an ordinary rowid table. It builds a separate automatic index to back
                    // that constraint, and this index is what makes key lookups fast.
                    table.PrimaryKey("PK_tbl_AdminResponses", x => x.RequestGUID);
                });

            // Only two INTEGER columns accept NULL: RequestLogTime and _UnMigratedData. Every
            // other counter, duration and timestamp is NOT NULL. A caller with no value for, say,
            // RequestLocalPort must store a number such as 0. An unset long property on the .NET
            // side already holds 0, so such rows are written with 0 rather than being rejected.
            migrationBuilder.CreateTable(
                name: "tbl_Authentications",
                columns: table => new
                {
                    RequestGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    CheckoutCounter = table.Column<long>(type: "INTEGER", nullable: false),
                    ExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ExecutionTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    UnixTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    Path = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Response = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseNumberOfHologramFunctionCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfHologramFunctionCall = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseTotalHologramFunctionCallExecutionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ResponseNumberOfGCCollections = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseNumberOfRequestCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfRequestCall = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseTotalRequestExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponsePrintOutput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ResponseTotalReturnCallExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestMethod = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestPath = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestQueryString = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestBody = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestForm = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    RequestHeaders = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    RequestLocalPort = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestLogTime = table.Column<long>(type: "INTEGER", nullable: true),
                    RequestCertificateEffectiveDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateExpirationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateValidityPeriod = table.Column<long>(type: "INTEGER", nullable: false),
                    _UnMigratedData = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The key selector x => x.RequestGUID picks one property from the columns
                    // object. A composite key would instead select an anonymous object of several
                    // properties, and every selected column would then have to appear in the
                    // columns list above.
                    table.PrimaryKey("PK_tbl_Authentications", x => x.RequestGUID);
                });

            // Response and ResponseMaximumExecutionTimeOfHologramFunctionCall are byte[] columns
            // stored as BLOB, and both accept NULL. SQLite keeps a zero-length BLOB distinct from
            // NULL. An empty array and a missing value therefore remain different when read back,
            // and a query filtering on IS NULL will not match the empty array.
            migrationBuilder.CreateTable(
                name: "tbl_Requests",
                columns: table => new
                {
                    RequestGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    CheckoutCounter = table.Column<long>(type: "INTEGER", nullable: false),
                    ExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ExecutionTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    UnixTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    Path = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Response = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseNumberOfHologramFunctionCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfHologramFunctionCall = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseTotalHologramFunctionCallExecutionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ResponseNumberOfGCCollections = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseNumberOfRequestCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfRequestCall = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseTotalRequestExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponsePrintOutput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ResponseTotalReturnCallExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestMethod = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestPath = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestQueryString = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestBody = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestForm = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    RequestHeaders = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    RequestLocalPort = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestLogTime = table.Column<long>(type: "INTEGER", nullable: true),
                    RequestCertificateEffectiveDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateExpirationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateValidityPeriod = table.Column<long>(type: "INTEGER", nullable: false),
                    _UnMigratedData = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // SQLite allows NULL in a non-INTEGER primary key column unless NOT NULL is
                    // also declared. RequestGUID is declared nullable: false, so that allowance
                    // does not apply here and every row must carry a key.
                    table.PrimaryKey("PK_tbl_Requests", x => x.RequestGUID);
                });

            // Each column passes an explicit type string, so the generated DDL uses exactly TEXT,
            // INTEGER or BLOB as written, whatever type the provider might otherwise choose for
            // the .NET type. To change a column's storage, edit the type string as well as the
            // generic argument, or the two will disagree.
            migrationBuilder.CreateTable(
                name: "tbl_Responses",
                columns: table => new
                {
                    RequestGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    CheckoutCounter = table.Column<long>(type: "INTEGER", nullable: false),
                    ExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ExecutionTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    UnixTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    Path = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Response = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseNumberOfHologramFunctionCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfHologramFunctionCall = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseTotalHologramFunctionCallExecutionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ResponseNumberOfGCCollections = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseNumberOfRequestCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfRequestCall = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseTotalRequestExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponsePrintOutput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ResponseTotalReturnCallExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestMethod = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestPath = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestQueryString = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestBody = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestForm = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    RequestHeaders = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    RequestLocalPort = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestLogTime = table.Column<long>(type: "INTEGER", nullable: true),
                    RequestCertificateEffectiveDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateExpirationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateValidityPeriod = table.Column<long>(type: "INTEGER", nullable: false),
                    _UnMigratedData = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The only index this code creates is the one backing this key. A lookup by
                    // RequestGUID can use it, but a filter or sort on any other column, such as
                    // UnixTimestamp or RequestPath, must scan the whole table.
                    table.PrimaryKey("PK_tbl_Responses", x => x.RequestGUID);
                });

            // CreateTable produces a plain CREATE TABLE with no existence check. If a table named
            // tbl_SecureAdminAuthentications already exists, the statement fails and the migration
            // stops there. Tables queued before it have already been created in the same run.
            migrationBuilder.CreateTable(
                name: "tbl_SecureAdminAuthentications",
                columns: table => new
                {
                    RequestGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    CheckoutCounter = table.Column<long>(type: "INTEGER", nullable: false),
                    ExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ExecutionTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    UnixTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    Path = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Response = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseNumberOfHologramFunctionCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfHologramFunctionCall = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseTotalHologramFunctionCallExecutionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ResponseNumberOfGCCollections = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseNumberOfRequestCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfRequestCall = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseTotalRequestExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponsePrintOutput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ResponseTotalReturnCallExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestMethod = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestPath = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestQueryString = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestBody = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestForm = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    RequestHeaders = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    RequestLocalPort = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestLogTime = table.Column<long>(type: "INTEGER", nullable: true),
                    RequestCertificateEffectiveDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateExpirationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateValidityPeriod = table.Column<long>(type: "INTEGER", nullable: false),
                    _UnMigratedData = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // Each key is unique only within its own table. The same RequestGUID value may
                    // therefore appear once in each of the nine tables without conflict, since no
                    // constraint links them.
                    table.PrimaryKey("PK_tbl_SecureAdminAuthentications", x => x.RequestGUID);
                });

            // The timestamp-like columns here, such as UnixTimestamp and the three
            // RequestCertificate columns, are plain INTEGER values. SQLite has no separate date
            // storage class, so any unit or epoch is a convention of the code that writes them. An
            // unset long arrives as 0, which the NOT NULL rule accepts.
            migrationBuilder.CreateTable(
                name: "tbl_SecureAdminRequests",
                columns: table => new
                {
                    RequestGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    CheckoutCounter = table.Column<long>(type: "INTEGER", nullable: false),
                    ExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ExecutionTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    UnixTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    Path = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Response = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseNumberOfHologramFunctionCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfHologramFunctionCall = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseTotalHologramFunctionCallExecutionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ResponseNumberOfGCCollections = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseNumberOfRequestCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfRequestCall = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseTotalRequestExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponsePrintOutput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ResponseTotalReturnCallExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestMethod = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestPath = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestQueryString = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestBody = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestForm = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    RequestHeaders = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    RequestLocalPort = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestLogTime = table.Column<long>(type: "INTEGER", nullable: true),
                    RequestCertificateEffectiveDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateExpirationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateValidityPeriod = table.Column<long>(type: "INTEGER", nullable: false),
                    _UnMigratedData = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // Running Up_79, then Down_79, then Up_79 again leaves this table empty. The
                    // drop discards every row and its keys, and nothing in this code copies data
                    // out beforehand.
                    table.PrimaryKey("PK_tbl_SecureAdminRequests", x => x.RequestGUID);
                });

            // This is the last of the nine CreateTable calls, and each call is independent of the
            // others. A table added to this list also needs a matching DropTable in Down_79, or
            // reversing the migration leaves that table behind.
            migrationBuilder.CreateTable(
                name: "tbl_SecureAdminResponses",
                columns: table => new
                {
                    RequestGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    CheckoutCounter = table.Column<long>(type: "INTEGER", nullable: false),
                    ExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ExecutionTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StorageTimeOnlyNonDatabase = table.Column<int>(type: "INTEGER", nullable: false),
                    UnixTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    Path = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Response = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseNumberOfHologramFunctionCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfHologramFunctionCall = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ResponseTotalHologramFunctionCallExecutionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ResponseNumberOfGCCollections = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseNumberOfRequestCalls = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseMaximumExecutionTimeOfRequestCall = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseTotalRequestExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponsePrintOutput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ResponseTotalReturnCallExecutionTime = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestMethod = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestPath = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    RequestQueryString = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestBody = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    RequestForm = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    RequestHeaders = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    RequestLocalPort = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestLogTime = table.Column<long>(type: "INTEGER", nullable: true),
                    RequestCertificateEffectiveDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateExpirationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    RequestCertificateValidityPeriod = table.Column<long>(type: "INTEGER", nullable: false),
                    _UnMigratedData = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The constraint name follows the same PK_ plus table-name pattern as the
                    // other eight tables. Keeping the pattern means each key name matches the
                    // table it guards.
                    table.PrimaryKey("PK_tbl_SecureAdminResponses", x => x.RequestGUID);
                });
        }

        /// <inheritdoc />
        private void Down_79(MigrationBuilder migrationBuilder)
        {
            // Down_79 drops the tables in the order Up_79 created them. No foreign keys are
            // declared among them, so any order would succeed. DROP TABLE also removes every row
            // in the table along with its automatic key index.
            migrationBuilder.DropTable(
                name: "tbl_AdminAuthentications");

            // DropTable is given only the table name and produces a plain DROP TABLE with no
            // existence check. If tbl_AdminRequests is already missing, the statement fails and
            // the remaining drops do not run.
            migrationBuilder.DropTable(
                name: "tbl_AdminRequests");

            // The name must match the string used in Up_79 exactly. A mismatch in either place
            // would make this drop fail, or leave the created table in place after a revert.
            migrationBuilder.DropTable(
                name: "tbl_AdminResponses");

            // Dropping tbl_Authentications does not touch the admin or secure-admin tables of the
            // same layout, since each is an independent table with its own key.
            migrationBuilder.DropTable(
                name: "tbl_Authentications");

            // Any rows in tbl_Requests are lost here. To keep them across a revert, they would
            // have to be copied out before this call runs.
            migrationBuilder.DropTable(
                name: "tbl_Requests");

            // tbl_Responses carries the same two BLOB columns as the others, which may hold up to
            // 16777216 bytes each. Dropping it can therefore free a large amount of storage in one
            // statement.
            migrationBuilder.DropTable(
                name: "tbl_Responses");

            // This is the first of the three secure-admin tables dropped. Like the others, it has
            // no column or constraint that refers to another table.
            migrationBuilder.DropTable(
                name: "tbl_SecureAdminAuthentications");

            // Dropping tbl_SecureAdminRequests also removes the automatic index SQLite built for
            // its RequestGUID key, so no separate DropIndex is needed.
            migrationBuilder.DropTable(
                name: "tbl_SecureAdminRequests");

            // This is the last drop. After it, none of the nine tables created by Up_79 remain,
            // and applying Up_79 again recreates all of them empty.
            migrationBuilder.DropTable(
                name: "tbl_SecureAdminResponses");
        }
    }
}
