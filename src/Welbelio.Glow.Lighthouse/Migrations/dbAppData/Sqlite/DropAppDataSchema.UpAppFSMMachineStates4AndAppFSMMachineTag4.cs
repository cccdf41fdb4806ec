/*
 * Creates two SQLite tables as one step of the schema's Up path: a state table whose rows belong
 * to an FSM machine, and a tag table that stores one optional text value per machine and bucket
 * tag. Both tables point at AppFSMMachines4 with cascade delete, so removing a machine also
 * removes its states and tag values.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_200(MigrationBuilder migrationBuilder)
        {
            // Guids are stored as TEXT, the usual SQLite mapping, so ordering and comparison of Id
            // and FSMId are textual.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates4",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates4", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates4_AppFSMMachines4_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag4",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows one Value per machine per tag; inserting the same
                    // FSMId and TagId pair twice fails rather than adding a second row.
                    table.PrimaryKey("PK_AppFSMMachineTag4", x => new { x.FSMId, x.TagId });
                    // Cascading from AppFSMBucketTags4 means deleting a tag clears that tag's
                    // value from every machine.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag4_AppFSMBucketTags4_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag4_AppFSMMachines4_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
