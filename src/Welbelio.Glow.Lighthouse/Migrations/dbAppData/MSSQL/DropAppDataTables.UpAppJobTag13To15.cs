/*
 * Creates three job tag tables in SQL Server, numbered 13 through 15, as part of the
 * DropAppDataTables migration. All three have the same shape: a job id, a tag id and an optional
 * text value. Each table links one job row to one queue tag row of the same number and is keyed by
 * that pair. The AppJobs and AppJobQueueTags tables of each number must already exist when Up_136
 * runs, or the foreign keys cannot be created.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_136(MigrationBuilder migrationBuilder)
        {
            // The Value column is created with the explicit nvarchar(max) type, so the 16384
            // length given beside it is not part of the SQL Server column type.
            migrationBuilder.CreateTable(
                name: "AppJobTag13",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows one Value per tag per job, so inserting the same
                    // JobId and TagId pair twice fails.
                    table.PrimaryKey("PK_AppJobTag13", x => new { x.JobId, x.TagId });
                    // Cascade delete means that removing a tag row from AppJobQueueTags13 also
                    // removes every AppJobTag13 row that uses it.
                    table.ForeignKey(
                        name: "FK_AppJobTag13_AppJobQueueTags13_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting a job from AppJobs13 removes all of its tag values, so
                    // tag rows never outlive their job.
                    table.ForeignKey(
                        name: "FK_AppJobTag13_AppJobs13_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as AppJobTag13, but every key and reference points at the number-14
            // tables, so a job and a tag of different numbers cannot be linked here.
            migrationBuilder.CreateTable(
                name: "AppJobTag14",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag14", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag14_AppJobQueueTags14_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag14_AppJobs14_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The number-15 copy follows the same key and cascade rules, pointing at AppJobs15 and
            // AppJobQueueTags15.
            migrationBuilder.CreateTable(
                name: "AppJobTag15",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag15", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag15_AppJobQueueTags15_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag15_AppJobs15_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
