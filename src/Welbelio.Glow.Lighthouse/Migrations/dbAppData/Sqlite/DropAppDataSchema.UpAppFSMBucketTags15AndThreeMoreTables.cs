/*
 * Builds four SQLite tables for finite-state machines, their states and a tag hierarchy, as the
 * Up_146 step of the partial DropAppDataSchema migration. The tables are created in dependency
 * order: tags and machines first, then the states and the machine-tag link that hold foreign keys
 * into them. Every Id and foreign key is a Guid stored as TEXT, and the created and modified dates
 * are ISO 8601 strings of at most 30 characters.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_146(MigrationBuilder migrationBuilder)
        {
            // Tags form a tree inside one table: a null InheritsFrom marks a root tag, and any
            // other value names the parent tag's Id.
            migrationBuilder.CreateTable(
                name: "AppFSMBucketTags15",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    InheritsFrom = table.Column<Guid>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMBucketTags15", x => x.Id);
                    // Because this key points back at the same table, deleting a tag also deletes
                    // its children, their children, and so on down the tree.
                    table.ForeignKey(
                        name: "FK_AppFSMBucketTags15_AppFSMBucketTags15_InheritsFrom",
                        column: x => x.InheritsFrom,
                        principalTable: "AppFSMBucketTags15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Machines reference no other table, so this table can be created before any of its
            // dependants.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines15",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    GenerationID = table.Column<long>(type: "INTEGER", nullable: false),
                    DateCreated_ISO8601 = table.Column<string>(type: "TEXT", maxLength: 30, nullable: false),
                    DateModified_ISO8601 = table.Column<string>(type: "TEXT", maxLength: 30, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachines15", x => x.Id);
                });

            // Must come after AppFSMMachines15, because FSMId is a required foreign key into that
            // table.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates15",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    EntryActions = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    ExitActions = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    DateCreated_ISO8601 = table.Column<string>(type: "TEXT", maxLength: 30, nullable: false),
                    DateModified_ISO8601 = table.Column<string>(type: "TEXT", maxLength: 30, nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates15", x => x.Id);
                    // Deleting a machine also deletes all of its states, so no state is left
                    // without a machine.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates15_AppFSMMachines15_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links machines to tags. Value is nullable, so a tag can be attached to a machine
            // without any value.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag15",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each tag at most once per machine: a second (M1,
                    // T1) row is rejected, while (M1, T2) is accepted.
                    table.PrimaryKey("PK_AppFSMMachineTag15", x => new { x.FSMId, x.TagId });
                    // Deleting a tag removes its link rows. Since tag deletes cascade down the
                    // tree, removing a parent also removes the links of every descendant tag.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag15_AppFSMBucketTags15_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine also removes its tag links, so link rows never outlive
                    // either side.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag15_AppFSMMachines15_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
