/*
 * Creates two SQL Server tables as one step of the migration's Up path. The first holds
 * per-machine state rows, and the second links machines to bucket tags. Both tables carry foreign
 * keys to AppFSMMachines49, and the link table also points at AppFSMBucketTags49, so those
 * principal tables must already exist when this runs.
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
        private void Up_247(MigrationBuilder migrationBuilder)
        {
            // Each state row is owned by exactly one machine through the non-nullable FSMId. XPos
            // and YPos are required 64-bit values, while State_ProgressTime and State_Outputs may
            // be left null.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates49",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    XPos = table.Column<long>(type: "bigint", nullable: false),
                    YPos = table.Column<long>(type: "bigint", nullable: false),
                    State_Name = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                    State_TimeProgress = table.Column<long>(type: "bigint", nullable: false),
                    State_Progress = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                    State_ProgressTime = table.Column<long>(type: "bigint", nullable: true),
                    State_Outputs = table.Column<string>(type: "varbinary(MAX)", nullable: true),
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates49", x => x.Id);
                    // With cascade delete, removing a machine row also deletes all of its state
                    // rows, so nothing is left orphaned.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates49_AppFSMMachines49_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This is a pure join table with no payload columns, giving a many-to-many link
            // between machines and tags.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag49",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key of FSMId and TagId means a given machine can carry a given
                    // tag at most once.
                    table.PrimaryKey("PK_AppFSMMachineTag49", x => new { x.FSMId, x.TagId });
                    // Deleting a tag cascades here, removing every link row that points at it,
                    // while the machines themselves stay.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag49_AppFSMBucketTags49_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine likewise cascades here and drops all of its tag links.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag49_AppFSMMachines49_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
