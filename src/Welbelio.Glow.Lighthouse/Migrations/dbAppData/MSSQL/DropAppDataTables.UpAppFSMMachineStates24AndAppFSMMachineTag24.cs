/*
 * Recreates two SQL Server tables as one step of an EF Core migration: state rows for each machine
 * and tag values for each machine, both tied to AppFSMMachines24. The method is private, so it
 * runs only when called from within the partial class, and AppFSMMachines24 and AppFSMBucketTags24
 * must already exist because the foreign keys reference them.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_188(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column seeded at 1 with step 1, so the database assigns state ids
            // on insert.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates24",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    StateName = table.Column<string>(type: "nvarchar(450)", maxLength: 450, nullable: false),
                    StateOrder = table.Column<int>(type: "int", nullable: false),
                    StateObject = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    // Keying on Id alone lets one machine own many state rows.
                    table.PrimaryKey("PK_AppFSMMachineStates24", x => x.Id);
                    // Cascade delete removes every state row of a machine when that machine's row
                    // is deleted.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates24_AppFSMMachines24_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links machines to bucket tags, with an optional Value on each link.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag24",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows at most one value per machine and tag pair, so
                    // inserting a duplicate pair fails.
                    table.PrimaryKey("PK_AppFSMMachineTag24", x => new { x.FSMId, x.TagId });
                    // Deleting a bucket tag removes its links to every machine.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag24_AppFSMBucketTags24_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine removes all of its tag links.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag24_AppFSMMachines24_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
