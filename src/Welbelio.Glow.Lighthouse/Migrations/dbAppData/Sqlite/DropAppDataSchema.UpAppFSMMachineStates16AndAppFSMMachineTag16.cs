/*
 * Adds one step of a SQLite Entity Framework Core migration that creates two tables hanging off
 * AppFSMMachines16, which is referenced here but not created. AppFSMMachineStates16 holds state
 * rows keyed by a Guid, and AppFSMMachineTag16 links machines to tags from AppFSMBucketTags16 with
 * an optional value.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_148(MigrationBuilder migrationBuilder)
        {
            // Guids are stored as TEXT and the long FSMId as INTEGER, which is how SQLite stores
            // these types, and the maxLength of 16384 is kept in the model only.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates16",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<long>(type: "INTEGER", nullable: true),
                    ServiceTemplateInstance = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    State = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates16", x => x.Id);
                    // FSMId is nullable, so a state row may exist with no machine, and deleting a
                    // machine deletes the state rows that point to it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates16_AppFSMMachines16_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AppFSMMachineTag16 is a link table: FSMId is required here, unlike in the states
            // table.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag16",
                columns: table => new
                {
                    TagId = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key (FSMId, TagId) allows at most one value per tag for each machine,
                    // and FSMId comes first in the key.
                    table.PrimaryKey("PK_AppFSMMachineTag16", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag16_AppFSMBucketTags16_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // With cascades on both keys, deleting either the tag or the machine removes
                    // the link row.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag16_AppFSMMachines16_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
