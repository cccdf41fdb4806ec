/*
 * Creates two link tables, AppJobTag3 and AppJobTag30, that store an optional text value for each
 * pairing of a job with a tag. The two tables have the same columns and rules, differing only in
 * the suffixed tables their foreign keys point to. AppJobQueueTags3, AppJobs3, AppJobQueueTags30
 * and AppJobs30 must already exist when Up_141 runs, or creating the foreign keys fails.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_141(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppJobTag3",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows at most one value per tag per job, so inserting a
                    // second row for the same JobId and TagId pair fails.
                    table.PrimaryKey("PK_AppJobTag3", x => new { x.JobId, x.TagId });
                    // Cascade means deleting a tag row in AppJobQueueTags3 also deletes every
                    // value stored for that tag here.
                    table.ForeignKey(
                        name: "FK_AppJobTag3_AppJobQueueTags3_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job in AppJobs3 likewise removes all of its tag values, so no row
                    // here outlives its job.
                    table.ForeignKey(
                        name: "FK_AppJobTag3_AppJobs3_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same columns, key and cascade rules as AppJobTag3, with the keys aimed at the
            // 30-suffixed tables.
            migrationBuilder.CreateTable(
                name: "AppJobTag30",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // One value per JobId and TagId pair, as in AppJobTag3.
                    table.PrimaryKey("PK_AppJobTag30", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag30_AppJobQueueTags30_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // A job's rows here go away with the job itself.
                    table.ForeignKey(
                        name: "FK_AppJobTag30_AppJobs30_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
