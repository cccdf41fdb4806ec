/*
 * Adds two SQLite tables to the application-data schema: one holds named states, each owned by a
 * row of AppFSMMachines22, and a join table pairs those machines with rows of AppFSMBucketTags22
 * plus an optional text value. Both foreign keys need those principal tables to exist when this
 * step runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_162(MigrationBuilder migrationBuilder)
        {
            // Guids are stored as TEXT and Flags as a 64-bit INTEGER. The 16384-character limits
            // are model metadata that SQLite does not enforce. EntryData defaults to an empty
            // blob, so an insert that omits it still meets the NOT NULL rule.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates22",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Flags = table.Column<long>(type: "INTEGER", nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    StateBufferName = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    StateVariableName = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    HologramName = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    EntryData = table.Column<byte[]>(type: "BLOB", nullable: false, defaultValue: new byte[] { }),
                    EntryExpression = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates22", x => x.Id);
                    // Deleting a machine row deletes all of its states with it.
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
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each tag at most once per machine, so a second
                    // value for the same pair has to update the existing row.
                    table.PrimaryKey("PK_AppFSMMachineTag22", x => new { x.FSMId, x.TagId });
                    // Deleting a tag cascades to every link row that uses it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag22_AppFSMBucketTags22_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine also removes its tag links, so this table needs no manual
                    // clearing first.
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
