/*
 * Creates two SQLite tables for a finite-state-machine schema: one holds the states of a machine,
 * the other links machines to tags. Both reference AppFSMMachines30, and the link table also
 * references AppFSMBucketTags30, so those tables must exist before this runs. Up_181 is private,
 * so it runs only when another member of the partial migration class calls it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <summary>
        /// Guid and string columns map to SQLite TEXT, while bool, int and long map to INTEGER.
        /// SQLite does not enforce the maxLength values; EF Core keeps them as model metadata.
        /// </summary>
        private void Up_181(MigrationBuilder migrationBuilder)
        {
            // FSMId is nullable, so a state row can exist without a machine. Cascade delete
            // removes only the states whose FSMId matches the deleted machine.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates30",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    ThirdPartyId = table.Column<long>(type: "INTEGER", nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    InitialState = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    BucketName = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    BucketColor = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    BucketColorText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    BucketGroup = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    BucketIndex = table.Column<int>(type: "INTEGER", nullable: false),
                    FillExpression = table.Column<string>(type: "TEXT", nullable: true),
                    FillExpressionsExpression = table.Column<string>(type: "TEXT", nullable: true),
                    FillExpressionExtra = table.Column<string>(type: "TEXT", nullable: true),
                    Notes = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The Guid Id alone identifies a state, so two states may share a Name within
                    // one machine.
                    table.PrimaryKey("PK_AppFSMMachineStates30", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates30_AppFSMMachines30_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row pairs one machine with one tag, giving a many-to-many link with an optional
            // note.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag30",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    Notes = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each machine and tag pair only once, so inserting a
                    // duplicate pair fails.
                    table.PrimaryKey("PK_AppFSMMachineTag30", x => new { x.FSMId, x.TagId });
                    // Deleting a tag deletes every link row that references it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag30_AppFSMBucketTags30_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine deletes its tag links, just as it deletes its states.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag30_AppFSMMachines30_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
