/*
 * Creates three tag tables, AppJobTag5, AppJobTag6 and AppJobTag7. Each links a job in the
 * matching AppJobs table to a tag definition in the matching AppJobQueueTags table, and holds an
 * optional text value for that pair. The three definitions differ only in their numeric suffix, so
 * a change to one usually belongs in all three. Every table declares foreign keys, so the
 * referenced AppJobs and AppJobQueueTags tables and their Id columns must already exist when this
 * step runs.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_149(MigrationBuilder migrationBuilder)
        {
            // The type is given explicitly, so TagValue is stored as nvarchar(max), and the
            // 16384-character limit is kept as model metadata beside it. JobId is a
            // uniqueidentifier and TagId a bigint so that each matches the Id key it points to.
            migrationBuilder.CreateTable(
                name: "AppJobTag5",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    TagValue = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows one row per job and tag. A job carrying tags 3 and
                    // 9 has two rows, and inserting a second row for that job and tag 3 fails.
                    table.PrimaryKey("PK_AppJobTag5", x => new { x.JobId, x.TagId });
                    // Deleting a tag definition's row in AppJobQueueTags5 cascades and removes
                    // every value recorded for that tag.
                    table.ForeignKey(
                        name: "FK_AppJobTag5_AppJobQueueTags5_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs5 likewise removes all of its tag rows, so no row
                    // outlives its job.
                    table.ForeignKey(
                        name: "FK_AppJobTag5_AppJobs5_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
            // Same columns, key and cascades as AppJobTag5, bound to the tables numbered 6.
            migrationBuilder.CreateTable(
                name: "AppJobTag6",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    TagValue = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag6", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag6_AppJobQueueTags6_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag6_AppJobs6_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
            // Same shape again, bound to the tables numbered 7. The key and both cascades behave
            // as described for AppJobTag5.
            migrationBuilder.CreateTable(
                name: "AppJobTag7",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    TagValue = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag7", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag7_AppJobQueueTags7_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag7_AppJobs7_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
