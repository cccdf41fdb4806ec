/*
 * Adds two PostgreSQL tables that hang off AppFSMMachines18 and removes them again on rollback.
 * One holds free-text state rows for a machine, and the other links machines to rows of
 * AppFSMBucketTags18. Up_167 needs both referenced tables to exist already, because each new table
 * declares foreign keys to them.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_167(MigrationBuilder migrationBuilder)
        {
            // FSMId carries no unique constraint here, so one machine can own many state rows.
            // State may be null and is capped at 16384 characters.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates18",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    State = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates18", x => x.Id);
                    // With cascade, deleting a machine also deletes its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates18_AppFSMMachines18_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag18",
                columns: table => new
                {
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each machine-tag pair appear only once, and FSMId
                    // leads the key.
                    table.PrimaryKey("PK_AppFSMMachineTag18", x => new { x.FSMId, x.TagId });
                    // Deleting either a tag or a machine removes its link rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag18_AppFSMBucketTags18_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag18_AppFSMMachines18_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        private void Down_167(MigrationBuilder migrationBuilder)
        {
            // Neither table references the other, so they can be dropped in either order.
            migrationBuilder.DropTable(
                name: "AppFSMMachineStates18");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag18");
        }
    }
}
