/*
 * Creates two link tables of the same shape, AppJobTag48 and AppJobTag49, each pairing a job with
 * a tag and an optional original value, and drops them again on rollback. Up_148 needs
 * AppJobs48/49 and AppJobQueueTags48/49 to exist first, because each link table holds foreign keys
 * into them. Down_148 drops only the two link tables and leaves the parent tables in place.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_148(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppJobTag48",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    OriginalValue = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // JobId and TagId form the key together, so a job can carry many tags, but a
                    // given job-tag pair can be stored only once and a second insert of that pair
                    // fails.
                    table.PrimaryKey("PK_AppJobTag48", x => new { x.JobId, x.TagId });
                    // With cascade delete, removing a tag from AppJobQueueTags48 also removes
                    // every link row that points to it.
                    table.ForeignKey(
                        name: "FK_AppJobTag48_AppJobQueueTags48_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs48 likewise removes its tag links, so no link row
                    // outlives either of its parents.
                    table.ForeignKey(
                        name: "FK_AppJobTag48_AppJobs48_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Matches AppJobTag48 column for column and constraint for constraint, but its foreign
            // keys point at the 49 parent tables.
            migrationBuilder.CreateTable(
                name: "AppJobTag49",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    OriginalValue = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag49", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag49_AppJobQueueTags49_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag49_AppJobs49_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        private void Down_148(MigrationBuilder migrationBuilder)
        {
            // Neither link table references the other, so the two drops can run in either order.
            migrationBuilder.DropTable(
                name: "AppJobTag48");

            migrationBuilder.DropTable(
                name: "AppJobTag49");
        }
    }
}
