/*
 * Creates two SQL Server tables as an Entity Framework Core migration that the other part of this
 * partial class binds to the MSSQL context. One table holds named states, each keyed by a GUID and
 * tied to a machine. The other is a join table linking machines to tags. Up needs AppFSMMachines9
 * and AppFSMBucketTags9 to exist already, because the foreign keys point at them. Down removes
 * both tables again.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each state row belongs to exactly one machine through FSMId. Name is a nullable
            // nvarchar(max) column.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates9",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates9", x => x.Id);
                    // With cascade delete, deleting a machine also deletes all of its states.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates9_AppFSMMachines9_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Join table with no key column of its own; each row just pairs a machine with a tag.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag9",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each machine-tag pair appear only once.
                    table.PrimaryKey("PK_AppFSMMachineTag9", x => new { x.FSMId, x.TagId });
                    // Deleting a tag removes every link that points to it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag9_AppFSMBucketTags9_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine removes all of its tag links.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag9_AppFSMMachines9_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Neither table references the other, so the drop order does not matter.
            migrationBuilder.DropTable(
                name: "AppFSMMachineStates9");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag9");
        }
    }
}
