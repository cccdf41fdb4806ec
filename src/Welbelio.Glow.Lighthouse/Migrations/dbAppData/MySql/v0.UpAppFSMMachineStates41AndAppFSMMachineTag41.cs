using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
#pragma warning disable CA1062 // Validate arguments of public methods
        /// <summary>
        /// Both foreign keys reference AppFSMMachines41 and AppFSMBucketTags41, so those tables
        /// must exist before this runs.
        /// </summary>
        private void Up_133(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates41",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FSMId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FSMState = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // The key is the Guid Id alone, so one machine can own many saved-state rows.
                    table.PrimaryKey("PK_AppFSMMachineStates41", x => x.Id);
                    // Deleting a machine also deletes all of its saved states.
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
                    FSMId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    TagId = table.Column<Guid>(type: "char(36)", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each machine-tag pair appear only once, so inserting
                    // a duplicate link fails.
                    table.PrimaryKey("PK_AppFSMMachineTag41", x => new { x.FSMId, x.TagId });
                    // Deleting a bucket tag removes its links to machines but leaves the machines.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag41_AppFSMBucketTags41_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine removes its tag links but leaves the tags.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag41_AppFSMMachines41_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        private void Down_133(MigrationBuilder migrationBuilder)
        {
        }
#pragma warning restore CA1062 // Validate arguments of public methods
    }
}
