/*
 * Creates two SQL Server tables for the AppFSM data: one holding states per machine and one
 * linking machines to bucket tags. Up_173 is a private step of the partial DropAppDataTables
 * migration, and both tables reference AppFSMMachines17, which must already exist when it runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_173(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates17",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // States are keyed by their own Guid rather than by FSMId, so one machine can
                    // own many states.
                    table.PrimaryKey("PK_AppFSMMachineStates17", x => x.Id);
                    // Cascade delete means removing a machine row also removes its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates17_AppFSMMachines17_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag17",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each machine and tag pair appear once: the pair (5,
                    // 9) can be stored a single time.
                    table.PrimaryKey("PK_AppFSMMachineTag17", x => new { x.FSMId, x.TagId });
                    // AppFSMBucketTags17 must exist first; deleting a tag removes its link rows,
                    // as deleting a machine does below.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag17_AppFSMBucketTags17_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag17_AppFSMMachines17_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
