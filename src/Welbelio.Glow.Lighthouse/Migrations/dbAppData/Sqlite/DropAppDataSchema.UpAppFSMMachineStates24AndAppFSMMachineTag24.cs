/*
 * Creates two SQLite tables that hang off AppFSMMachines24: one holding the states of each
 * machine, and one linking machines to tags from AppFSMBucketTags24 with an optional value per
 * link. Both tables store Guid keys as TEXT and long columns as INTEGER.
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
        private void Up_167(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates24",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    OrderValue = table.Column<long>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    Logger = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Parameters = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    // Only Id is the key, so nothing here stops two states of one machine from
                    // sharing a Name.
                    table.PrimaryKey("PK_AppFSMMachineStates24", x => x.Id);
                    // Cascade means deleting a machine also deletes all of its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates24_AppFSMMachines24_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Value is the only nullable column, so a tag can be attached to a machine without a
            // value.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag24",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each tag at most once per machine: a second row for
                    // machine A with TagId 5 is rejected.
                    table.PrimaryKey("PK_AppFSMMachineTag24", x => new { x.FSMId, x.TagId });
                    // Deleting a tag removes that tag's rows for every machine.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag24_AppFSMBucketTags24_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // With both cascades, a link row disappears when either its machine or its tag
                    // is deleted.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag24_AppFSMMachines24_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
