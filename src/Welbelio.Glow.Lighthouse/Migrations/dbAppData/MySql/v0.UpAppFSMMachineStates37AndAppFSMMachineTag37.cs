#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_126(MigrationBuilder migrationBuilder)
        {
            // The foreign key below needs AppFSMMachines37 to already exist, so this must run
            // after the migration that creates it.
            _ = migrationBuilder.CreateTable(
                name: "AppFSMMachineStates37",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    FSM = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // Id is a Guid stored as 36-character ASCII text, so the key compares as a
                    // string.
                    _ = table.PrimaryKey("PK_AppFSMMachineStates37", x => x.Id);
                    // Cascade: deleting a machine also deletes every stored state pointing at it.
                    _ = table.ForeignKey(
                    name: "FK_AppFSMMachineStates37_AppFSMMachines37_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                });

            _ = migrationBuilder.CreateTable(
                name: "AppFSMMachineTag37",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key stores each machine-tag pair once; inserting the same pair
                    // again fails.
                    _ = table.PrimaryKey("PK_AppFSMMachineTag37", x => new { x.FSMId, x.TagId });
                    // NoAction on both keys: a tag or machine still linked here cannot be deleted
                    // until its link rows are removed first.
                    _ = table.ForeignKey(
                        name: "FK_AppFSMMachineTag37_AppFSMBucketTags37_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                    _ = table.ForeignKey(
                        name: "FK_AppFSMMachineTag37_AppFSMMachines37_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
