/*
 * Creates two tables that hang off the existing AppFSMMachines22 table. One holds per-machine
 * state rows with an optional text payload. The other is a many-to-many link between machines and
 * AppFSMBucketTags22 rows. Every foreign key cascades on delete, and both principal tables must
 * already exist when this step runs.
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
        private void Up_184(MigrationBuilder migrationBuilder)
        {
            // Each state row points to one machine through FSMId, so one machine can own many
            // state rows, and deleting the machine deletes them. DataBlob is typed nvarchar(max),
            // so the database does not enforce the 16384 limit.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates22",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    DataBlob = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates22", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates22_AppFSMMachines22_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag22",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key of FSMId and TagId lets each machine-tag pair appear at
                    // most once, so inserting a duplicate pair fails.
                    table.PrimaryKey("PK_AppFSMMachineTag22", x => new { x.FSMId, x.TagId });
                    // Deleting a bucket tag removes its link rows but leaves the machines.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag22_AppFSMBucketTags22_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine removes its link rows but leaves the tags.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag22_AppFSMMachines22_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
