/*
 * Creates two SQLite tables tied to the AppFSMMachines35 table: one holding named states for each
 * machine, and a link table pairing machines with rows of AppFSMBucketTags35. Both tables declare
 * foreign keys with cascade delete, so their rows follow the lifetime of the rows they reference.
 */
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

using System;

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema  : Migration
    {
        /// <inheritdoc />
        private void Up_188(MigrationBuilder migrationBuilder)
        {
            // Guid columns are stored as TEXT because SQLite has no native GUID type.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates35",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates35", x => x.Id);
                    // With cascade delete, deleting a machine also deletes all of its states.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates35_AppFSMMachines35_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row links one machine to one tag, with an optional name.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag35",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key on (FSMId, TagId) allows a given tag at most once per
                    // machine; inserting the same pair twice fails.
                    table.PrimaryKey("PK_AppFSMMachineTag35", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag35_AppFSMBucketTags35_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // A link row is removed when either its tag or its machine is deleted, so no
                    // link can point to a missing row on either side.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag35_AppFSMMachines35_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
