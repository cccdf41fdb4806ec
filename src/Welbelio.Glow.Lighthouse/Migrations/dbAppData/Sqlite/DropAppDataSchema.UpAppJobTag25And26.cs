/*
 * Creates two SQLite tables, AppJobTag25 and AppJobTag26, with the same layout. Each row links one
 * job to one tag and can carry a text value. Cascading foreign keys make each row's lifetime
 * depend on both its job and its tag.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_121(MigrationBuilder migrationBuilder)
        {
            // These SQLite column types are shared by both tables: Guid keys are stored as TEXT
            // and long ids as INTEGER. The nullable value column is also TEXT and is declared with
            // a maxLength of 16384.
            const string uuidColumnType = "TEXT";
            const string longColumnType = "INTEGER";
            const string jsonColumnType = "TEXT";
            migrationBuilder.CreateTable(
                name: "AppJobTag25",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: uuidColumnType, nullable: false),
                    TagId = table.Column<long>(type: longColumnType, nullable: false),
                    Value = table.Column<string>(type: jsonColumnType, maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows at most one value per tag on each job, so inserting
                    // the same (JobId, TagId) pair twice fails.
                    table.PrimaryKey("PK_AppJobTag25", x => new { x.JobId, x.TagId });
                    // Deleting a row in AppJobQueueTags25 also deletes every AppJobTag25 row that
                    // uses that tag.
                    table.ForeignKey(
                        name: "FK_AppJobTag25_AppJobQueueTags25_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // In the same way, deleting a job in AppJobs25 removes all of its tag rows.
                    table.ForeignKey(
                        name: "FK_AppJobTag25_AppJobs25_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
            // This table has the same layout as AppJobTag25 but points at the 26 job and tag
            // tables, so rows here never reference rows of the 25 set.
            migrationBuilder.CreateTable(
                name: "AppJobTag26",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: uuidColumnType, nullable: false),
                    TagId = table.Column<long>(type: longColumnType, nullable: false),
                    Value = table.Column<string>(type: jsonColumnType, maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag26", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag26_AppJobQueueTags26_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag26_AppJobs26_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
