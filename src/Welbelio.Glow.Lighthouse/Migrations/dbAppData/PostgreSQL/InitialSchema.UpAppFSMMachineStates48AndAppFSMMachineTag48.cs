/*
 * Creates two PostgreSQL tables within the InitialSchema migration: one holding serialized state
 * rows per machine, and a join table linking machines to bucket tags. Their foreign keys require
 * AppFSMMachines48 and AppFSMBucketTags48 to exist before this step runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_249(MigrationBuilder migrationBuilder)
        {
            // FSMId is not nullable, so every state row belongs to one machine; Serialization may
            // be null and is capped at 16384 characters.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates48",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    Serialization = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key is Id alone, so one machine can own many state rows.
                    table.PrimaryKey("PK_AppFSMMachineStates48", x => x.Id);
                    // Deleting a machine deletes its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates48_AppFSMMachines48_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A many-to-many link table between machines and bucket tags.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag48",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key stops the same machine and tag pair from being stored
                    // twice.
                    table.PrimaryKey("PK_AppFSMMachineTag48", x => new { x.FSMId, x.TagId });
                    // Deleting a tag removes only its links, not the machines.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag48_AppFSMBucketTags48_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine removes only its links, not the tags.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag48_AppFSMMachines48_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
