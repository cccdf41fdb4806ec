using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

/// <inheritdoc />
public partial class v0 : Migration
{
    /// <inheritdoc />
    private void Up_117(MigrationBuilder migrationBuilder)
    {
        // The three _backup_ columns are non-nullable with no default, so every insert must supply
        // them.
        migrationBuilder.CreateTable(
            name: "AppFSMMachineStates29",
            columns: table => new
            {
                AppId = table.Column<Guid>(type: "char(36)", nullable: true),
                RemoteTrigger = table.Column<Guid>(type: "char(36)", nullable: true),
                ExitLaneId = table.Column<Guid>(type: "char(36)", nullable: true),
                IsControllingIngress = table.Column<bool>(type: "tinyint(1)", nullable: false),
                PublicIPAddress = table.Column<long>(type: "bigint", nullable: false),
                HolderClientId = table.Column<Guid>(type: "char(36)", nullable: true),
                _backup_FSMText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false, comment: "Backup for FSM text, so as to make excess back.")
                    .Annotation("MySql:CharSet", "utf8mb4"),
                _backup_FSMState = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false, comment: "Backup of FSM state, so as to make excess back.")
                    .Annotation("MySql:CharSet", "utf8mb4"),
                _backup_FSMVariables = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false, comment: "Backup of FSM variable text, so as to make excess back.")
                    .Annotation("MySql:CharSet", "utf8mb4"),
                Id = table.Column<Guid>(type: "char(36)", nullable: false),
                FSMId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
            },
            constraints: table =>
            {
                // Keyed by its own Id, and FSMId has no unique index, so one machine may own
                // several state rows.
                table.PrimaryKey("PK_AppFSMMachineStates29", x => x.Id);
                // With cascade, a machine's saved states are deleted along with the machine.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates29_AppFSMMachines29_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            })
            .Annotation("MySql:CharSet", "utf8mb4");

        migrationBuilder.CreateTable(
            name: "AppFSMMachineTag29",
            columns: table => new
            {
                FSMId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                TagId = table.Column<long>(type: "bigint", nullable: false),
                Text = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4")
            },
            constraints: table =>
            {
                // The key is the pair, so a machine carries each tag at most once; a second row
                // with the same FSMId and TagId is rejected.
                table.PrimaryKey("PK_AppFSMMachineTag29", x => new { x.FSMId, x.TagId });
                // AppFSMBucketTags29 and AppFSMMachines29 must already exist when this runs, or
                // creating these keys fails.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag29_AppFSMBucketTags29_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine removes its tag links as well as its state rows; deleting a
                // bucket tag removes only its links.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag29_AppFSMMachines29_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            })
            .Annotation("MySql:CharSet", "utf8mb4");
    }
}
