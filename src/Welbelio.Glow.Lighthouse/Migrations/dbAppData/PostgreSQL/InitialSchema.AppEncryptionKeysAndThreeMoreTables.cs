/*
 * Up_95 builds four PostgreSQL tables: an encryption-key store, two log tables with the same
 * column layout, and a web UI action log. It then adds single-column indexes to them, and Down_95
 * undoes this by dropping the four tables. The tables are created before any index because each
 * CreateIndex names a table that must already exist. Each primary key is declared inside its
 * CreateTable call, and no foreign keys link the tables.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using NpgsqlTypes;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_95(MigrationBuilder migrationBuilder)
        {
            // Id is a uuid with no default or value generation here, so every insert must supply
            // it. Key is a required bytea with no length limit. LastUpdateTimeUTC defaults to
            // CURRENT_TIMESTAMP, which PostgreSQL fixes at transaction start, so rows inserted in
            // one transaction without an explicit value share one timestamp. The default applies
            // only on insert, never on update. xmin is declared as a row-version column of type
            // xid, the name PostgreSQL uses for its per-row transaction-id system column.
            migrationBuilder.CreateTable(
                name: "app_encryption_keys",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    Key = table.Column<byte[]>(type: "bytea", nullable: false),
                    LastUpdateTimeUTC = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP")
                        .Annotation("Relational:ColumnOrder", 1),
                    xmin = table.Column<uint>(type: "xid", rowVersion: true, nullable: false)
                        .Annotation("Npgsql:ColumnOrder", 2)
                },
                constraints: table =>
                {
                    // The primary key also creates a unique index on Id, so lookups by key id need
                    // no separate index.
                    table.PrimaryKey("PK_app_encryption_keys", x => x.Id);
                });

            // Identity by default lets PostgreSQL assign the next bigint when an insert omits Id,
            // while still accepting an explicit Id. An explicit value does not advance the
            // identity sequence. AcceptedDateTimeUTC and EnactedDateTimeUTC may stay NULL, but
            // AcceptedBy and EnactedBy are non-null, so a row must carry a number there even
            // before those timestamps are set. TypeData is bytea, which takes no length modifier
            // in PostgreSQL, so its 16777216-byte (16 MiB) limit exists only in the EF model and
            // the database does not enforce it.
            migrationBuilder.CreateTable(
                name: "app_switch_log",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    ClusterId = table.Column<Guid>(type: "uuid", nullable: false),
                    ActiveApi = table.Column<int>(type: "integer", nullable: false),
                    PendingLogEntryId = table.Column<long>(type: "bigint", nullable: false),
                    SwitchApi = table.Column<int>(type: "integer", nullable: false),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    Type = table.Column<int>(type: "integer", nullable: false),
                    TypeData = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    ProposedBy = table.Column<long>(type: "bigint", nullable: false),
                    ProposedDateTimeUTC = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    AcceptedBy = table.Column<long>(type: "bigint", nullable: false),
                    AcceptedDateTimeUTC = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    EnactedBy = table.Column<long>(type: "bigint", nullable: false),
                    EnactedDateTimeUTC = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    LogDateTimeUTC = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP")
                        .Annotation("Relational:ColumnOrder", 16),
                    xmin = table.Column<uint>(type: "xid", rowVersion: true, nullable: false)
                        .Annotation("Npgsql:ColumnOrder", 17)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_app_switch_log", x => x.Id);
                });

            // This table has the same columns, types, defaults and identity setting as
            // app_switch_log, so a layout change to one has to be repeated here to keep the two
            // alike.
            migrationBuilder.CreateTable(
                name: "app_transaction_log",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    ClusterId = table.Column<Guid>(type: "uuid", nullable: false),
                    ActiveApi = table.Column<int>(type: "integer", nullable: false),
                    PendingLogEntryId = table.Column<long>(type: "bigint", nullable: false),
                    SwitchApi = table.Column<int>(type: "integer", nullable: false),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    Type = table.Column<int>(type: "integer", nullable: false),
                    TypeData = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    ProposedBy = table.Column<long>(type: "bigint", nullable: false),
                    ProposedDateTimeUTC = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    AcceptedBy = table.Column<long>(type: "bigint", nullable: false),
                    AcceptedDateTimeUTC = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    EnactedBy = table.Column<long>(type: "bigint", nullable: false),
                    EnactedDateTimeUTC = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    LogDateTimeUTC = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP")
                        .Annotation("Relational:ColumnOrder", 16),
                    xmin = table.Column<uint>(type: "xid", rowVersion: true, nullable: false)
                        .Annotation("Npgsql:ColumnOrder", 17)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_app_transaction_log", x => x.Id);
                });

            // InsertTimestamp is non-null and has no database default, so every insert must supply
            // it. This table has no row-version column. PostgreSQL enforces the varchar limits in
            // characters, not bytes: a Request or Response longer than 262144 characters (256 Ki)
            // makes the insert fail rather than being truncated.
            migrationBuilder.CreateTable(
                name: "app_webui_action_log",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    ProjectName = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    AuthenticatedUserId = table.Column<long>(type: "bigint", nullable: false),
                    Action = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    InsertTimestamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    Request = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    Response = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_app_webui_action_log", x => x.Id);
                });

            // Each CreateIndex builds a non-unique B-tree index on one column. The eight on
            // app_switch_log cover ClusterId, PendingLogEntryId, both API columns, Status and
            // three of the four timestamps; LogDateTimeUTC, Type and the *By columns stay
            // unindexed. PostgreSQL B-tree indexes store NULL entries, so searches for rows whose
            // AcceptedDateTimeUTC is still NULL can use this index.
            migrationBuilder.CreateIndex(
                name: "IX_app_switch_log_AcceptedDateTimeUTC",
                table: "app_switch_log",
                column: "AcceptedDateTimeUTC");

            migrationBuilder.CreateIndex(
                name: "IX_app_switch_log_ActiveApi",
                table: "app_switch_log",
                column: "ActiveApi");

            migrationBuilder.CreateIndex(
                name: "IX_app_switch_log_ClusterId",
                table: "app_switch_log",
                column: "ClusterId");

            migrationBuilder.CreateIndex(
                name: "IX_app_switch_log_EnactedDateTimeUTC",
                table: "app_switch_log",
                column: "EnactedDateTimeUTC");

            // PendingLogEntryId is indexed but has no foreign key, so the database does not check
            // that it points at an existing row.
            migrationBuilder.CreateIndex(
                name: "IX_app_switch_log_PendingLogEntryId",
                table: "app_switch_log",
                column: "PendingLogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_app_switch_log_ProposedDateTimeUTC",
                table: "app_switch_log",
                column: "ProposedDateTimeUTC");

            migrationBuilder.CreateIndex(
                name: "IX_app_switch_log_Status",
                table: "app_switch_log",
                column: "Status");

            migrationBuilder.CreateIndex(
                name: "IX_app_switch_log_SwitchApi",
                table: "app_switch_log",
                column: "SwitchApi");

            // The same eight indexes are repeated for app_transaction_log. Each index name
            // includes its table name, which keeps the names distinct, since PostgreSQL indexes
            // share one name space per schema with tables.
            migrationBuilder.CreateIndex(
                name: "IX_app_transaction_log_AcceptedDateTimeUTC",
                table: "app_transaction_log",
                column: "AcceptedDateTimeUTC");

            migrationBuilder.CreateIndex(
                name: "IX_app_transaction_log_ActiveApi",
                table: "app_transaction_log",
                column: "ActiveApi");

            migrationBuilder.CreateIndex(
                name: "IX_app_transaction_log_ClusterId",
                table: "app_transaction_log",
                column: "ClusterId");

            migrationBuilder.CreateIndex(
                name: "IX_app_transaction_log_EnactedDateTimeUTC",
                table: "app_transaction_log",
                column: "EnactedDateTimeUTC");

            migrationBuilder.CreateIndex(
                name: "IX_app_transaction_log_PendingLogEntryId",
                table: "app_transaction_log",
                column: "PendingLogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_app_transaction_log_ProposedDateTimeUTC",
                table: "app_transaction_log",
                column: "ProposedDateTimeUTC");

            migrationBuilder.CreateIndex(
                name: "IX_app_transaction_log_Status",
                table: "app_transaction_log",
                column: "Status");

            migrationBuilder.CreateIndex(
                name: "IX_app_transaction_log_SwitchApi",
                table: "app_transaction_log",
                column: "SwitchApi");

            // This is the only index on app_webui_action_log, so filtering by ProjectName, Action
            // or InsertTimestamp reads the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_app_webui_action_log_AuthenticatedUserId",
                table: "app_webui_action_log",
                column: "AuthenticatedUserId");
        }

        /// <inheritdoc />
        private void Down_95(MigrationBuilder migrationBuilder)
        {
            // Dropping a PostgreSQL table also drops its primary key and indexes, so Down_95 needs
            // no DropIndex calls. With no foreign keys between these tables, the drop order does
            // not matter. All rows are lost, including every stored key in app_encryption_keys.
            migrationBuilder.DropTable(
                name: "app_encryption_keys");

            migrationBuilder.DropTable(
                name: "app_switch_log");

            migrationBuilder.DropTable(
                name: "app_transaction_log");

            migrationBuilder.DropTable(
                name: "app_webui_action_log");
        }
    }
}
