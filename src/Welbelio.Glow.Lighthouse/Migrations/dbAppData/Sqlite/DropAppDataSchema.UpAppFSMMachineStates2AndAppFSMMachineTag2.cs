/*
 * Creates two SQLite tables for the AppFSMMachines2 data as the private Up_154 step of the partial
 * DropAppDataSchema migration: AppFSMMachineStates2 holds state rows that each belong to one
 * machine, and AppFSMMachineTag2 links a machine to a tag in AppFSMBucketTags2 with an optional
 * value. Both tables reference their parent tables by foreign keys with cascading deletes, so
 * their rows follow the lifetime of the machine, and of the tag for tag rows.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_154(MigrationBuilder migrationBuilder)
        {
            // Guids are stored as TEXT and the bool as INTEGER 0 or 1; every string column is
            // required, so an insert with a null text column fails.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates2",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Var = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    Up = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    Down = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    Initial = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    Error = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    OnError = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    OnChange = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    OnEnter = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    OnLeave = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    OnPersist = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    OnRestore = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    IsImmutable = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is Id alone, so one FSMId can own any number of state rows.
                    table.PrimaryKey("PK_AppFSMMachineStates2", x => x.Id);
                    // Cascade means deleting a machine row also deletes all of its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates2_AppFSMMachines2_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Link table between machines and tags that carries a Value; unlike the state columns,
            // Value may be null.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag2",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows one row per machine and tag pair, so storing a
                    // second value for the same machine and tag 5 is rejected rather than added.
                    table.PrimaryKey("PK_AppFSMMachineTag2", x => new { x.FSMId, x.TagId });
                    // Deleting a tag removes its value rows from every machine.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag2_AppFSMBucketTags2_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine also removes its tag rows, so either parent's deletion
                    // clears the link.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag2_AppFSMMachines2_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
