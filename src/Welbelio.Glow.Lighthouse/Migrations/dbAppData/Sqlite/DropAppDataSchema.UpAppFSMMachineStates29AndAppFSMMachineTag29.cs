/*
 * Up_176 adds two SQLite tables to the partial DropAppDataSchema migration. The first holds a
 * state index and optional serialized data for each machine row. The second holds tag values keyed
 * by machine and tag. Both reference AppFSMMachines29, so deleting a machine removes its rows in
 * both tables.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_176(MigrationBuilder migrationBuilder)
        {
            // Guid columns are stored as TEXT and ints as INTEGER, in line with SQLite's type
            // affinities; StateMachineData is capped at 16384 characters and may be null.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates29",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    CurrentStateIndex = table.Column<int>(type: "INTEGER", nullable: false),
                    StateMachineData = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // Id alone is the key, so nothing here stops several state rows from sharing
                    // one FSMId.
                    table.PrimaryKey("PK_AppFSMMachineStates29", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates29_AppFSMMachines29_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag29",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows at most one Value for each machine and tag pair.
                    table.PrimaryKey("PK_AppFSMMachineTag29", x => new { x.FSMId, x.TagId });
                    // Cascade means deleting a row from AppFSMBucketTags29 also removes every
                    // machine's value for that tag.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag29_AppFSMBucketTags29_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This is the second cascade path: deleting the machine removes its tag rows
                    // as well.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag29_AppFSMMachines29_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

        }
    }
}
