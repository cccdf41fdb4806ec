/*
 * Adds the SQL Server tables AppJobTag8 and AppJobTag9 as one step of this migration's Up work;
 * each table holds an optional text value per job and tag pair. Both tables have the same shape
 * and reference the job and queue-tag tables with the same number, so those tables must already
 * exist when Up_150 runs.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_150(MigrationBuilder migrationBuilder)
        {
            // Each row stores one value for one job under one tag, and both JobId and TagId come
            // from other tables through the keys below.
            migrationBuilder.CreateTable(
                name: "AppJobTag8",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows at most one value per job and tag, so job A can
                    // hold tag 5 once and also hold tag 6.
                    table.PrimaryKey("PK_AppJobTag8", x => new { x.JobId, x.TagId });
                    // Deleting a queue tag removes every value recorded under that tag.
                    table.ForeignKey(
                        name: "FK_AppJobTag8_AppJobQueueTags8_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job removes all of its tag values, so no row is left pointing at
                    // a missing job.
                    table.ForeignKey(
                        name: "FK_AppJobTag8_AppJobs8_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as AppJobTag8, but tied to the set-9 tables instead.
            migrationBuilder.CreateTable(
                name: "AppJobTag9",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag9", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag9_AppJobQueueTags9_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag9_AppJobs9_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
