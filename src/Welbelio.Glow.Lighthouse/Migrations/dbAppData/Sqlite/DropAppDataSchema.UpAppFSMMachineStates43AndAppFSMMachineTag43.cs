/*
 * Creates two SQLite tables for finite-state machines: one storing per-machine state text under a
 * GUID key, and one linking machines to tags. Both tables hold foreign keys to AppFSMMachines43,
 * and the link table also references AppFSMBucketTags43, so those tables must already exist when
 * this method runs.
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
        private void Up_208(MigrationBuilder migrationBuilder)
        {
            // Guid is stored as TEXT on SQLite, and State may be null or hold up to 16384
            // characters.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates43",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    State = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // FSMId is not part of the key, so one machine can own many state rows.
                    table.PrimaryKey("PK_AppFSMMachineStates43", x => x.Id);
                    // Deleting a machine removes all of its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates43_AppFSMMachines43_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag43",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets a machine carry each tag at most once.
                    table.PrimaryKey("PK_AppFSMMachineTag43", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag43_AppFSMBucketTags43_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // With cascades on both keys, deleting either a tag or a machine removes only
                    // the link rows, not the other side.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag43_AppFSMMachines43_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
