/*
 * Creates two SQLite tables within a step of a larger partial migration class. The first holds
 * state rows tied to machines, and the second links machines to bucket tags, with a state value on
 * each link. Both tables reference AppFSMMachines46 by Id, and the link table also references
 * AppFSMBucketTags46. Guid keys are stored as TEXT and the tag key as INTEGER.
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
        private void Up_212(MigrationBuilder migrationBuilder)
        {
            // FSMId is nullable, so a state row may exist without a machine. Deleting a machine
            // cascades to its state rows.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates46",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    StateId = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates46", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates46_AppFSMMachines46_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag46",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    StateId = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each machine to carry a given tag at most once, so
                    // inserting the same FSMId and TagId pair twice fails.
                    table.PrimaryKey("PK_AppFSMMachineTag46", x => new { x.FSMId, x.TagId });
                    // Deleting a tag removes its link rows by cascade, and the next foreign key
                    // does the same when a machine is deleted.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag46_AppFSMBucketTags46_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag46_AppFSMMachines46_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
