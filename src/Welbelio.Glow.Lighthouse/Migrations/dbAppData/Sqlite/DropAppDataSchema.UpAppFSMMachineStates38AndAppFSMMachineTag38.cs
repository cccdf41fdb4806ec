/*
 * Creates two SQLite tables as one step of a partial migration: a state table whose rows each
 * belong to one machine row, and a join table linking machines to bucket tags. Both tables refer
 * by foreign key to AppFSMMachines38, and the join table also refers to AppFSMBucketTags38.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using System;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_197(MigrationBuilder migrationBuilder)
        {
            // Guid ids are stored as TEXT and long ids as INTEGER. Data is capped at 16384
            // characters and may be null.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates38",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    Data = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // Id alone is the key, so one machine can own many state rows.
                    table.PrimaryKey("PK_AppFSMMachineStates38", x => x.Id);
                    // Deleting a machine row also deletes its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates38_AppFSMMachines38_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines38",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag38",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows each machine-tag pair only once, so (5, 9) cannot
                    // be inserted twice.
                    table.PrimaryKey("PK_AppFSMMachineTag38", x => new { x.FSMId, x.TagId });
                    // Deleting a tag removes every link row that points to it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag38_AppFSMBucketTags38_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags38",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine removes its tag links as well, so no link outlives either
                    // side.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag38_AppFSMMachines38_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines38",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
