/*
 * Creates two SQLite tables in a schema migration step: one holds state records for rows of
 * AppFSMMachines41, the other links those rows to rows of AppFSMBucketTags41. Each foreign key
 * here cascades on delete, and the principal tables must already exist when this step runs.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {


        /// <inheritdoc />
        private void Up_204(MigrationBuilder migrationBuilder)
        {


            // The Guid key and nullable deadline are both stored as TEXT. State accepts up to
            // 16384 characters.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates41",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    State = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    StateDeadlineUTC = table.Column<DateTime>(type: "TEXT", nullable: true),
                },
                constraints: table =>
                {
                    // The key is the Guid Id, not FSMId, so one machine row can have many state
                    // rows.
                    table.PrimaryKey("PK_AppFSMMachineStates41", x => x.Id);
                    // Deleting a machine row deletes all of its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates41_AppFSMMachines41_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag41",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                },
                constraints: table =>
                {
                    // The composite key lets each tag be linked to a machine only once. A
                    // duplicate (FSMId, TagId) pair fails the insert.
                    table.PrimaryKey("PK_AppFSMMachineTag41", x => new { x.FSMId, x.TagId });
                    // Deleting a tag removes its links to every machine.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag41_AppFSMBucketTags41_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine removes all of its tag links but leaves the tags
                    // themselves.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag41_AppFSMMachines41_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

        }
    }
}
