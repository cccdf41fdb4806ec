/*
 * Creates two SQL Server tables, AppJobTag34 and AppJobTag35, when Up_143 runs as part of the
 * DropAppDataTables migration. Each row links one job to one tag and holds an optional text value.
 * Both tables reference AppJobs and AppJobQueueTags tables with the same suffix, so those tables
 * must already exist when this step runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_143(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppJobTag34",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key lets a job carry each tag at most once, so a second row
                    // with the same JobId and TagId is rejected.
                    table.PrimaryKey("PK_AppJobTag34", x => new { x.JobId, x.TagId });
                    // Deleting a tag in AppJobQueueTags34 also deletes every job-tag row that uses
                    // it.
                    table.ForeignKey(
                        name: "FK_AppJobTag34_AppJobQueueTags34_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job in AppJobs34 removes its tag rows, so no row is left pointing
                    // at a missing job.
                    table.ForeignKey(
                        name: "FK_AppJobTag34_AppJobs34_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
            // This table matches AppJobTag34 except for its suffix and the suffix of the tables it
            // references.
            migrationBuilder.CreateTable(
                name: "AppJobTag35",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key works the same way as in AppJobTag34: one row per job and tag pair.
                    table.PrimaryKey("PK_AppJobTag35", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag35_AppJobQueueTags35_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job in AppJobs35 cascades here the same way.
                    table.ForeignKey(
                        name: "FK_AppJobTag35_AppJobs35_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
