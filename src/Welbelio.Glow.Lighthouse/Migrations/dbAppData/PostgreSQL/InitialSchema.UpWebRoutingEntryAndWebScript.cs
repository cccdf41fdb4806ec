/*
 * Builds two PostgreSQL tables, one for routing entries and one for scripts, each keyed by a uuid
 * and carrying the same audit columns. It then indexes the nullable user columns in both tables
 * and links them to the uid column of the User table. The steps run in a fixed order: tables
 * first, then indexes, then foreign keys, because each step needs the objects made before it. The
 * User table with a uid key must already exist when the foreign keys are added.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_98(MigrationBuilder migrationBuilder)
        {
            // Timestamps are plain bigint values, not PostgreSQL timestamp types. PathPattern is
            // the only nullable text column, so an entry can be stored without a pattern.
            // WebScriptName has no foreign key here, so nothing in the schema ties it to a
            // WebScript row.
            migrationBuilder.CreateTable(
                name: "WebRoutingEntry",
                columns: table => new
                {
                    guid = table.Column<Guid>(type: "uuid", nullable: false),
                    LastUpdateTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    LastAccessTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    UpdateCounter = table.Column<int>(type: "integer", nullable: false),
                    WebRoutingTableId = table.Column<int>(type: "integer", nullable: false),
                    Priority = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    PathPattern = table.Column<string>(type: "text", nullable: true),
                    Description = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: false),
                    WebScriptName = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    ForwardingAddress = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    IsForwardingSecure = table.Column<bool>(type: "boolean", nullable: false),
                    IsActive = table.Column<bool>(type: "boolean", nullable: false),
                    AddedBy_uid = table.Column<long>(type: "bigint", nullable: true),
                    AddedTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    LastEditBy_uid = table.Column<long>(type: "bigint", nullable: true),
                    LastEditTimestamp = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The uuid guid is the only key. Neither Name nor any other column is given a
                    // unique constraint, so duplicate names are accepted.
                    table.PrimaryKey("PK_WebRoutingEntry", x => x.guid);
                });

            // Code is capped at 262144 characters. PostgreSQL rejects any longer value with an
            // error instead of truncating it.
            migrationBuilder.CreateTable(
                name: "WebScript",
                columns: table => new
                {
                    guid = table.Column<Guid>(type: "uuid", nullable: false),
                    LastUpdateTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    LastAccessTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    UpdateCounter = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    Description = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: false),
                    Code = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                    AddedBy_uid = table.Column<long>(type: "bigint", nullable: true),
                    AddedTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    LastEditBy_uid = table.Column<long>(type: "bigint", nullable: true),
                    LastEditTimestamp = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // As with routing entries, only guid is unique.
                    table.PrimaryKey("PK_WebScript", x => x.guid);
                });

            // PostgreSQL does not index foreign key columns on its own. These indexes keep lookups
            // by user, and the reference checks made when a user row is deleted, from scanning the
            // whole table.
            migrationBuilder.CreateIndex(
                name: "IX_WebRoutingEntry_AddedBy_uid",
                table: "WebRoutingEntry",
                column: "AddedBy_uid");

            // LastEditBy_uid is nullable, like LastEditTimestamp, so a row can exist with no edit
            // recorded.
            migrationBuilder.CreateIndex(
                name: "IX_WebRoutingEntry_LastEditBy_uid",
                table: "WebRoutingEntry",
                column: "LastEditBy_uid");

            // This is the same pattern as for routing entries, applied to the script table's
            // author column.
            migrationBuilder.CreateIndex(
                name: "IX_WebScript_AddedBy_uid",
                table: "WebScript",
                column: "AddedBy_uid");

            // Together these four indexes cover every user-reference column in both tables.
            migrationBuilder.CreateIndex(
                name: "IX_WebScript_LastEditBy_uid",
                table: "WebScript",
                column: "LastEditBy_uid");

            // No delete action is passed, so the default NoAction applies. Deleting a user that a
            // row still references fails instead of cascading. A null AddedBy_uid skips the check
            // entirely.
            migrationBuilder.AddForeignKey(
                name: "FK_WebRoutingEntry_User_AddedBy_uid",
                table: "WebRoutingEntry",
                column: "AddedBy_uid",
                principalTable: "User",
                principalColumn: "uid");

            // This runs after the index on the same column so that the constraint's checks can use
            // that index.
            migrationBuilder.AddForeignKey(
                name: "FK_WebRoutingEntry_User_LastEditBy_uid",
                table: "WebRoutingEntry",
                column: "LastEditBy_uid",
                principalTable: "User",
                principalColumn: "uid");

            // This fails if the User table or its uid column is absent when the migration runs.
            migrationBuilder.AddForeignKey(
                name: "FK_WebScript_User_AddedBy_uid",
                table: "WebScript",
                column: "AddedBy_uid",
                principalTable: "User",
                principalColumn: "uid");

            // This is the last step. Once it is done, every user column in both tables either is
            // null or points to an existing user.
            migrationBuilder.AddForeignKey(
                name: "FK_WebScript_User_LastEditBy_uid",
                table: "WebScript",
                column: "LastEditBy_uid",
                principalTable: "User",
                principalColumn: "uid");
        }
    }
}
