/*
 * Creates three SQLite tables holding machine definitions, their saved states and per-machine tag
 * values, as one step of the DropAppDataSchema migration. The states and tag tables both reference
 * AppFSMMachines3 by its Guid Id, so that table is created first. The tag table also references
 * AppFSMBucketTags3, which must already exist when this step runs.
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
        private void Up_179(MigrationBuilder migrationBuilder)
        {
            // Guid keys are stored as TEXT because SQLite has no native Guid type, and
            // FabricDefinition is required and declared with a 16384 length limit.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines3",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Title = table.Column<string>(type: "TEXT", nullable: true),
                    Dsc = table.Column<string>(type: "TEXT", nullable: true),
                    FabricDefinition = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachines3", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates3",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    LastInputFile = table.Column<long>(type: "INTEGER", nullable: false),
                    CurrentStateJSON = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    // Each state row has its own Id, so several states may point to the same
                    // machine through FSMId.
                    table.PrimaryKey("PK_AppFSMMachineStates3", x => x.Id);
                    // With the cascade, deleting a machine also deletes all of its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates3_AppFSMMachines3_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag3",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows one Value per machine and tag pair, so a second row
                    // for the same pair is rejected.
                    table.PrimaryKey("PK_AppFSMMachineTag3", x => new { x.FSMId, x.TagId });
                    // Deleting a bucket tag removes its value rows from every machine that uses
                    // it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag3_AppFSMBucketTags3_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine removes all of its tag values as well, matching the
                    // cascade on the states table.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag3_AppFSMMachines3_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
