/*
 * Up_143 creates two SQLite tables. One holds named states, each owned by a row in
 * AppFSMMachines14. The other is a many-to-many link between machines and AppFSMBucketTags14 rows.
 * Deleting a parent row cascades to the dependent rows in both tables.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private void Up_143(MigrationBuilder migrationBuilder)
        {
            // Id is a Guid stored as TEXT with no autoincrement annotation, so SQLite does not
            // generate it. Name is optional and limited to 16384 characters.
            migrationBuilder.CreateTable(
                    name: "AppFSMMachineStates14",
                    columns: table => new
                    {
                        Id = table.Column<Guid>(type: "TEXT", nullable: false),
                        FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                        Name = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    },
                    constraints: table =>
                    {
                        table.PrimaryKey("PK_AppFSMMachineStates14", x => x.Id);
                        // Deleting a machine removes all of its states. SQLite enforces this only
                        // while foreign keys are enabled on the connection.
                        table.ForeignKey(
                                name: "FK_AppFSMMachineStates14_AppFSMMachines14_FSMId",
                                column: x => x.FSMId,
                                principalTable: "AppFSMMachines14",
                                principalColumn: "Id",
                                onDelete: ReferentialAction.Cascade);
                    });

            migrationBuilder.CreateTable(
                    name: "AppFSMMachineTag14",
                    columns: table => new
                    {
                        FSMId = table.Column<long>(type: "INTEGER", nullable: false),
                        TagId = table.Column<long>(type: "INTEGER", nullable: false)
                    },
                    constraints: table =>
                    {
                        // The composite key lets each machine-tag pair appear at most once, so
                        // inserting a duplicate pair fails.
                        table.PrimaryKey("PK_AppFSMMachineTag14", x => new
                        {
                            x.FSMId,
                            x.TagId
                        });
                        // Deleting a tag removes only its link rows. The machines stay.
                        table.ForeignKey(
                                name: "FK_AppFSMMachineTag14_AppFSMBucketTags14_TagId",
                                column: x => x.TagId,
                                principalTable: "AppFSMBucketTags14",
                                principalColumn: "Id",
                                onDelete: ReferentialAction.Cascade);
                        // Deleting a machine removes only its link rows. The tags stay.
                        table.ForeignKey(
                                name: "FK_AppFSMMachineTag14_AppFSMMachines14_FSMId",
                                column: x => x.FSMId,
                                principalTable: "AppFSMMachines14",
                                principalColumn: "Id",
                                onDelete: ReferentialAction.Cascade);
                    });
        }
    }
}
