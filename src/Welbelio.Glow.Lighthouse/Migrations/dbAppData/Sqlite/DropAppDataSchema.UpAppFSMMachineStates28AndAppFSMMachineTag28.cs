/*
 * Creates two SQLite tables in one step of the migration's Up work. The first holds named states,
 * each keyed by a GUID and tied to a row of AppFSMMachines28. The second is a join table linking
 * machines to rows of AppFSMBucketTags28. All foreign keys cascade, so deleting a machine or tag
 * also deletes its dependent rows here.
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
        private void Up_172(MigrationBuilder migrationBuilder)
        {
            // The Guid is stored as TEXT and the machine key as INTEGER. Name may be null and
            // holds up to 16384 characters.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates28",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // Id alone is the key, so one machine can own many states.
                    table.PrimaryKey("PK_AppFSMMachineStates28", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates28_AppFSMMachines28_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag28",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each machine–tag pair appear only once, so inserting
                    // the same pair twice fails.
                    table.PrimaryKey("PK_AppFSMMachineTag28", x => new { x.FSMId, x.TagId });
                    // Deleting a tag removes its links to every machine, but leaves the machines
                    // themselves.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag28_AppFSMBucketTags28_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag28_AppFSMMachines28_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
