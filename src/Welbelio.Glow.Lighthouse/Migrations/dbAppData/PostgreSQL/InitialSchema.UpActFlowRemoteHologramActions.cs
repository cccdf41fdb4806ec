/*
 * Creates the PostgreSQL table act_flow_remote_hologram_actions as one step of the InitialSchema
 * migration's upgrade path. Up_229 is private, so it runs only when called from elsewhere in the
 * InitialSchema partial class, and the table exists only after that call has gone through the
 * migration builder. The table's columns are flat, with the schedule_ columns kept in the same row
 * as the action's own fields.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_229(MigrationBuilder migrationBuilder)
        {
            // Each value type declared with nullable false becomes a NOT NULL column, so inserts
            // must supply it. Strings with maxLength map to character varying(n), and PostgreSQL
            // rejects longer values; for example, a 33-character displayname fails against the 32
            // limit. schedule_nextupdatelist is a native bigint[] array column rather than a
            // delimited string, and schedule_createddate is stored as timestamp with time zone.
            migrationBuilder.CreateTable(
                name: "act_flow_remote_hologram_actions",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    appid = table.Column<long>(type: "bigint", nullable: false),
                    hologramid = table.Column<int>(type: "integer", nullable: false),
                    fiberid = table.Column<int>(type: "integer", nullable: false),
                    maxatonce = table.Column<int>(type: "integer", nullable: false),
                    condition = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    version = table.Column<long>(type: "bigint", nullable: false),
                    displayname = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    actionname = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    parameters = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    startmode = table.Column<int>(type: "integer", nullable: false),
                    schedule_lastupdate = table.Column<long>(type: "bigint", nullable: true),
                    schedule_nextupdate = table.Column<long>(type: "bigint", nullable: true),
                    schedule_nextupdatelist = table.Column<long[]>(type: "bigint[]", nullable: true),
                    schedule_enablemonday = table.Column<bool>(type: "boolean", nullable: false),
                    schedule_enabletuesday = table.Column<bool>(type: "boolean", nullable: false),
                    schedule_scheduletype = table.Column<long>(type: "bigint", nullable: false),
                    schedule_entries = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    schedule_startday = table.Column<long>(type: "bigint", nullable: false),
                    schedule_endday = table.Column<long>(type: "bigint", nullable: true),
                    schedule_intervalratio = table.Column<long>(type: "bigint", nullable: false),
                    schedule_startmonth = table.Column<long>(type: "bigint", nullable: false),
                    schedule_endmonth = table.Column<long>(type: "bigint", nullable: false),
                    schedule_createddate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key covers id alone, so the database rejects two rows with the
                    // same Guid. Nothing here indexes or constrains appid, hologramid or fiberid,
                    // so duplicates of those values are allowed.
                    table.PrimaryKey("PK_act_flow_remote_hologram_actions", x => x.id);
                });
        }
    }
}
