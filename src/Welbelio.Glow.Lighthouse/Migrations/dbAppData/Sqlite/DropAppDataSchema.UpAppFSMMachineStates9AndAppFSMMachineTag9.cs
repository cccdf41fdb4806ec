/*
 * Creates two SQLite tables that hang off existing machine and tag tables: one holds state records
 * for a machine, keyed by a GUID, and the other links machines to tags. Every foreign key cascades
 * on delete, so removing a machine or tag row also removes the rows that point to it.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_229(MigrationBuilder migrationBuilder)
        {
            // EF Core stores Guid values as TEXT in SQLite, and Timestamp is such a nullable Guid
            // rather than a date; the 16384 maxLength on State and Results is model metadata that
            // SQLite does not enforce.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates9",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    State = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    Timestamp = table.Column<Guid>(type: "TEXT", nullable: true),
                    Results = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key is the GUID alone and FSMId is not unique, so one machine can own
                    // many state rows.
                    table.PrimaryKey("PK_AppFSMMachineStates9", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates9_AppFSMMachines9_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag9",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each machine–tag pair appear at most once; for
                    // example, machine 5 can be linked to tag 3 only one time.
                    table.PrimaryKey("PK_AppFSMMachineTag9", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag9_AppFSMBucketTags9_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // With this key and the one above, deleting either the machine or the tag
                    // removes the link row.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag9_AppFSMMachines9_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
