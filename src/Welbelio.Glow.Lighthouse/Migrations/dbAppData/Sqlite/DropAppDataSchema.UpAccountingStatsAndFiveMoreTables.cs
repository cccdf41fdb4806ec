/*
 * Creates six SQLite tables through the EF Core migration builder: an hourly accounting roll-up,
 * two hourly statistics tables keyed by a Guid Identifier, a resource file store, and running
 * totals for servers and users. Every table gets a 64-bit ID primary key marked
 * Sqlite:Autoincrement. No table declares a foreign key, index or unique constraint, so the six
 * CreateTable calls can run in any order. Up_228 only adds schema and inserts no rows. Each call
 * emits a plain CREATE TABLE, which SQLite rejects if a table with that name already exists.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_228(MigrationBuilder migrationBuilder)
        {
            // Every counter in this table is a non-nullable 64-bit integer. Most metrics come as a
            // pair: a *_kcps column next to a plain total. Session time and user execution time
            // instead use a *_kcps column plus separate *_s and *_us columns. DateHour has no
            // unique constraint, so nothing in the database stops two rows for the same hour from
            // existing together.
            migrationBuilder.CreateTable(
                name: "AccountingStats",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DateHour = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalSetupPackage_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalSetupPackage = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalComputedCost_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalComputedCost = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalHostCost_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalHostCost = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalQueryCost_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalQueryCost = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesTransmitted_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesTransmitted = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesReceived_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesReceived = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalAnalyticsIssued_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalAnalyticsIssued = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalQueryIssued_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalQueryIssued = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalUsersEntered_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalUsersEntered = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalSessionTime_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalSessionTime_s = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalSessionTime_us = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalUserExecutionTime_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalUserExecutionTime_s = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalUserExecutionTime_us = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesIncomming_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesIncomming = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesOutgoing_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesOutgoing = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The Autoincrement annotation on this INTEGER primary key makes SQLite emit
                    // AUTOINCREMENT. SQLite then records the highest ID used in its
                    // sqlite_sequence table and does not hand out the ID of a deleted row again.
                    // The same holds for the ID key of every table below.
                    table.PrimaryKey("PK_AccountingStats", x => x.ID);
                });

            // The SQLite provider stores the Guid Identifier as TEXT. Counter widths are mixed
            // here. The query, invocation, host, cold, 1C and 2c totals are CLR int, capped at
            // 2,147,483,647. The byte counters are long. Widening an int counter means changing
            // its CLR type, even though SQLite's INTEGER storage already holds up to 8 bytes.
            migrationBuilder.CreateTable(
                name: "HologramExecuteFunctionLedgerStats",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Identifier = table.Column<Guid>(type: "TEXT", nullable: false),
                    DateHour = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalQueries = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalComponentInvocationKcps = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalComponentInvocation = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalHostKcps = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalHost = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalCold = table.Column<int>(type: "INTEGER", nullable: false),
                    Total1C = table.Column<int>(type: "INTEGER", nullable: false),
                    Total2c = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalBytesTransmitted_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesTransmitted = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesReceived_kcps = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesReceived = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key covers ID alone, so several rows may share the same Identifier and
                    // DateHour pair.
                    table.PrimaryKey("PK_HologramExecuteFunctionLedgerStats", x => x.ID);
                });

            // This table has the same ID, Identifier and DateHour layout as the previous one, with
            // only four int counters: ka_kcps and q_kcps next to TotalQueries and
            // TotalPackageSetups.
            migrationBuilder.CreateTable(
                name: "HologramIssuedStats",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Identifier = table.Column<Guid>(type: "TEXT", nullable: false),
                    DateHour = table.Column<long>(type: "INTEGER", nullable: false),
                    ka_kcps = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalQueries = table.Column<int>(type: "INTEGER", nullable: false),
                    q_kcps = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalPackageSetups = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Like the other tables, this one can hold duplicate Identifier and DateHour
                    // rows, because the only uniqueness comes from ID.
                    table.PrimaryKey("PK_HologramIssuedStats", x => x.ID);
                });

            // Only Name, FileName, SavedBy, SavedUsername, Content and Metadata are nullable;
            // every other column needs a value. The declared maximum lengths are 32 and 1024
            // characters for Name and FileName, and 262,144 (256 × 1024) characters for the two
            // saved-by fields. Content and Metadata are limited to 16,777,216 (16 × 1024 × 1024)
            // bytes each. SQLite itself does not enforce declared lengths. Deleted is a bool that
            // the provider stores as INTEGER 0 or 1.
            migrationBuilder.CreateTable(
                name: "ResourceFiles",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Identifier = table.Column<Guid>(type: "TEXT", nullable: false),
                    AccountID = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    Deleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    Version = table.Column<int>(type: "INTEGER", nullable: false),
                    State = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    ParentID = table.Column<int>(type: "INTEGER", nullable: false),
                    FileName = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    SavedBy = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    SavedUsername = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    Content = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    Metadata = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    CompressionType = table.Column<int>(type: "INTEGER", nullable: false),
                    UncompressedSize = table.Column<long>(type: "INTEGER", nullable: false),
                    CompressedSize = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // AccountID and ParentID are plain int columns with no foreign key.
                    // CompressionType, UncompressedSize and CompressedSize are stored apart from
                    // Content. The database therefore checks neither the references nor that the
                    // recorded sizes match the blob.
                    table.PrimaryKey("PK_ResourceFiles", x => x.ID);
                });

            // The columns are running totals per SPChID, a Guid stored as TEXT. Widths are mixed
            // again: TotalQueryAnalytics and TotalSetupPackage are int, while the other totals are
            // long.
            migrationBuilder.CreateTable(
                name: "Servers",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SPChID = table.Column<Guid>(type: "TEXT", nullable: false),
                    AccountID = table.Column<bool>(type: "INTEGER", nullable: false),
                    TotalQueries = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalQueryAnalytics = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalHostCost = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalComputedCost = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesTransmitted = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesReceived = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalSetupPackage = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // SPChID is not part of the key, so the same SPChID may occur in several rows.
                    table.PrimaryKey("PK_Servers", x => x.ID);
                });

            // This table shares the SPChID, AccountID, TotalQueries, TotalQueryAnalytics and byte
            // columns with Servers. In place of host cost, computed cost and setup package totals,
            // it has SessionTime, ExecutionTime and ApproximateCost. Here each time is a single
            // long column, unlike the split columns in AccountingStats.
            migrationBuilder.CreateTable(
                name: "Users",
                columns: table => new
                {
                    ID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SPChID = table.Column<Guid>(type: "TEXT", nullable: false),
                    AccountID = table.Column<bool>(type: "INTEGER", nullable: false),
                    TotalQueries = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalQueryAnalytics = table.Column<int>(type: "INTEGER", nullable: false),
                    SessionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ExecutionTime = table.Column<long>(type: "INTEGER", nullable: false),
                    ApproximateCost = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesTransmitted = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalBytesReceived = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The last of the six keys is again ID alone. All six tables are independent,
                    // so a migration that drops or changes one of them has no constraint ordering
                    // to respect.
                    table.PrimaryKey("PK_Users", x => x.ID);
                });
        }
    }
}
