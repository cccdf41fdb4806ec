/*
 * Adds two PostgreSQL tables to the initial schema: one holds named states, each owned by a row in
 * AppFSMMachines13, and the other links those machines to rows of AppFSMBucketTags13. Both
 * referenced tables must already exist when this step runs, because every foreign key here points
 * at them.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_158(MigrationBuilder migrationBuilder)
        {
            // Name is nullable and capped at 16384 characters, and no default value is set here
            // for the Guid key.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates13",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    Name = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates13", x => x.Id);
                    // Deleting a machine also deletes all of its states through this cascade.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates13_AppFSMMachines13_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag13",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets a machine carry a given tag at most once, so the pair
                    // (7, 3) can appear in only one row.
                    table.PrimaryKey("PK_AppFSMMachineTag13", x => new { x.FSMId, x.TagId });
                    // A delete on either the tag side or the machine side cascades, so link rows
                    // never outlive either side.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag13_AppFSMBucketTags13_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag13_AppFSMMachines13_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
