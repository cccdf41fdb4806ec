/*
 * Creates three many-to-many link tables through an EF Core MigrationBuilder: one pairs jobs with
 * queue tags, and two pair FSM machines with bucket tags. Each table has only two non-null int
 * columns, which together form its key, and each column is a cascading foreign key to the Id
 * column of another table.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        /// <inheritdoc />
        private void Up_16(MigrationBuilder migrationBuilder)
        {
            // The AppJobQueueTags49 and AppJobs49 tables must already exist when this runs,
            // because the database rejects a foreign key to a missing table.
            migrationBuilder.CreateTable(
                name: "AppJobTag49",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // With the composite key, a job can carry many tags and a tag many jobs, but
                    // inserting the same (JobId, TagId) pair twice fails.
                    table.PrimaryKey("PK_AppJobTag49", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag49_AppJobQueueTags49_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Both keys cascade, so deleting the AppJobs49 row with Id 7 also deletes
                    // every AppJobTag49 row with JobId 7.
                    table.ForeignKey(
                        name: "FK_AppJobTag49_AppJobs49_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as AppJobTag49, but the columns are FSMId and TagId, and they reference
            // the machine and bucket-tag tables ending in 25.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag25",
                columns: table => new
                {
                    FSMId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag25", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag25_AppFSMBucketTags25_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag25_AppFSMMachines25_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Matches AppFSMMachineTag25 column for column; only the names and the referenced
            // tables ending in 26 differ.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag26",
                columns: table => new
                {
                    FSMId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag26", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag26_AppFSMBucketTags26_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Removing an AppFSMMachines26 row or an AppFSMBucketTags26 row removes its
                    // link rows, so no link outlives either end.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag26_AppFSMMachines26_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
