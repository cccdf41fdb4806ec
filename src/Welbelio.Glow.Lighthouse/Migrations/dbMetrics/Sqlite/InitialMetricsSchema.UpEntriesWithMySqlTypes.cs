/*
 * Creates the metrics schema for the SQLite metrics context through an Entity Framework Core
 * migration whose Up step builds a single Entries table and nothing else. Each row is keyed by a
 * timestamp together with a metadata id and carries nine groups of non-nullable unsigned counters.
 * Each group covers one operation, such as local or remote will-clean-up, connection up or down,
 * or a local storage get, set, remove, keys or clear. Every group has the same Cursor, TimeOffset,
 * TickOffset and Total shape, so adding an operation means adding all four columns. The store
 * types are written in MySQL style, and SQLite maps them by type affinity instead of rejecting
 * them.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.Sqlite
{
    /// <inheritdoc />
    [DbContext(typeof(dbMetricsSchemaContext_Sqlite))]
    [Migration("20250105231350_v0")]
    public partial class InitialMetricsSchema : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite gives "UNSIGNED INT" INTEGER affinity because the name contains INT, and
            // gives "datetime(6)" NUMERIC affinity, so the database enforces neither the unsigned
            // qualifier nor the precision. Values are held to 0 through 4294967295 only when they
            // are written through the uint-typed model. Every column is declared non-nullable, so
            // an insert must supply all 38 values.
            migrationBuilder.CreateTable(
                name: "Entries",
                columns: table => new
                {
                    Timestamp = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    MetadataId = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalWillCleanUpCursor = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalWillCleanUpTimeOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalWillCleanUpTickOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalWillCleanUpTotal = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    RemoteWillCleanUpCursor = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    RemoteWillCleanUpTimeOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    RemoteWillCleanUpTickOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    RemoteWillCleanUpTotal = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    ConnectionUpCursor = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    ConnectionUpTimeOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    ConnectionUpTickOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    ConnectionUpTotal = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    ConnectionDownCursor = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    ConnectionDownTimeOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    ConnectionDownTickOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    ConnectionDownTotal = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageGetCursor = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageGetTimeOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageGetTickOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageGetTotal = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageSetCursor = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageSetTimeOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageSetTickOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageSetTotal = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageRemoveCursor = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageRemoveTimeOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageRemoveTickOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageRemoveTotal = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageKeysCursor = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageKeysTimeOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageKeysTickOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageKeysTotal = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageClearCursor = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageClearTimeOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageClearTickOffset = table.Column<uint>(type: "UNSIGNED INT", nullable: false),
                    LocalStorageClearTotal = table.Column<uint>(type: "UNSIGNED INT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lists Timestamp before MetadataId, so its backing index
                    // orders rows by time first. A second insert with the same timestamp and
                    // metadata id pair fails with a constraint violation and adds no row. Two
                    // entries at the same instant are allowed only when their metadata ids differ.
                    table.PrimaryKey("PK_Entries_QS", x => new { x.Timestamp, x.MetadataId });
                });
        }
    }
}
