/*
 * Creates two tables for state-machine data: one holding named states under a machine, and one
 * linking machines to bucket tags. Each row in either table cascades away when the machine it
 * references is deleted.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public
partial
class
DropAppDataTables
:
Migration
{
    /// <summary>
    /// Requires the AppFSMMachines39 and AppFSMBucketTags39 tables to exist already, because the
    /// foreign keys created here point at their Id columns.
    /// </summary>
    private void Up_f20240312115846_v0_2(MigrationBuilder migrationBuilder)
    {
        // The composite key (FSMId, TagId) allows each machine–tag pair only once. Deleting either
        // the machine or the tag removes the link row.
        migrationBuilder.CreateTable(name: "AppFSMMachineStates39",columns: table => new { Id = table.Column<System.Guid>(type: "uniqueidentifier", nullable: false),FSMId = table.Column<long>(type: "bigint", nullable: false),Name = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)},constraints: table => { table.PrimaryKey("PK_AppFSMMachineStates39", x => x.Id);table.ForeignKey(name: "FK_AppFSMMachineStates39_AppFSMMachines39_FSMId",column: x => x.FSMId,principalTable: "AppFSMMachines39",principalColumn: "Id",onDelete: ReferentialAction.Cascade); });migrationBuilder.CreateTable(name: "AppFSMMachineTag39",columns: table => new { FSMId = table.Column<long>(type: "bigint", nullable: false),TagId = table.Column<long>(type: "bigint", nullable: false)},constraints: table => { table.PrimaryKey("PK_AppFSMMachineTag39", x => new { x.FSMId, x.TagId });table.ForeignKey(name: "FK_AppFSMMachineTag39_AppFSMBucketTags39_TagId",column: x => x.TagId,principalTable: "AppFSMBucketTags39",principalColumn: "Id",onDelete: ReferentialAction.Cascade);table.ForeignKey(name: "FK_AppFSMMachineTag39_AppFSMMachines39_FSMId",column: x => x.FSMId,principalTable: "AppFSMMachines39",principalColumn: "Id",onDelete: ReferentialAction.Cascade); });
    }

}
