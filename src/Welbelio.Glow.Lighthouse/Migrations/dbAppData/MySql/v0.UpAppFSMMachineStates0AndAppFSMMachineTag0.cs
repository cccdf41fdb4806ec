using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_84(MigrationBuilder migrationBuilder)
        {
            // Guid Ids are stored as 36 ASCII characters: 32 hex digits plus 4 hyphens.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates0",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    InstanceCode = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates0", x => x.Id);
                    // Deleting a machine also deletes its states; AppFSMMachines0 must already
                    // exist when this runs.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates0_AppFSMMachines0_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AppFSMBucketTags0 and AppFSMMachines0 must both exist before this table is created.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag0",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // One row per machine and tag pair: the composite key rejects tagging the same
                    // machine twice with one tag.
                    table.PrimaryKey("PK_AppFSMMachineTag0", x => new { x.FSMId, x.TagId });
                    // A link row is removed when either its tag or its machine is deleted.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag0_AppFSMBucketTags0_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag0_AppFSMMachines0_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
