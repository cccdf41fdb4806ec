/*
 * Creates two PostgreSQL tables for one step of the InitialSchema migration: a table of
 * per-machine data rows and a join table linking machines to bucket tags. Their foreign keys point
 * at AppFSMMachines7 and AppFSMBucketTags7, so those tables must already exist when this step
 * runs.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_260(MigrationBuilder migrationBuilder)
        {
            // Data is optional text capped at 16384 characters by character varying, so PostgreSQL
            // rejects longer values on insert.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates7",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key is a Guid, so one machine can own any number of these rows.
                    table.PrimaryKey("PK_AppFSMMachineStates7", x => x.Id);
                    // Deleting a machine row also deletes every state row whose FSMId points to
                    // it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates7_AppFSMMachines7_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag7",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each machine-tag pair appear only once; inserting the
                    // same pair again fails.
                    table.PrimaryKey("PK_AppFSMMachineTag7", x => new { x.FSMId, x.TagId });
                    // Deleting a bucket tag removes its links to machines but leaves the machines.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag7_AppFSMBucketTags7_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine likewise removes only its tag links, not the tags.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag7_AppFSMMachines7_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
