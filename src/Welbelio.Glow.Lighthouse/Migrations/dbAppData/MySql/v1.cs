using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v1 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This column is non-nullable and is added to a table that may already hold rows.
            // Every existing row takes the default shown, so they all share one value until they
            // are rewritten.
            migrationBuilder.AddColumn<Guid>(
                name: "JobGuid",
                table: "AppJobs26",
                type: "char(36)",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                collation: "ascii_general_ci");

            // Existing jobs start with Lock at 0.
            migrationBuilder.AddColumn<long>(
                name: "Lock",
                table: "AppJobs26",
                type: "bigint",
                nullable: false,
                defaultValue: 0L);

            // Nullable, so existing rows get NULL and no default is needed. utf8mb4 keeps 4-byte
            // characters intact.
            migrationBuilder.AddColumn<string>(
                name: "Meta",
                table: "AppJobs26",
                type: "TEXT",
                maxLength: 16384,
                nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.AddColumn<Guid>(
                name: "JobGuid",
                table: "AppJobs25",
                type: "char(36)",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                collation: "ascii_general_ci");

            migrationBuilder.AddColumn<long>(
                name: "Lock",
                table: "AppJobs25",
                type: "bigint",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<string>(
                name: "Meta",
                table: "AppJobs25",
                type: "TEXT",
                maxLength: 16384,
                nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4");

            // Both foreign keys need AppJobQueueTags26 and AppJobs26 to exist with an Id column
            // when this table is created.
            migrationBuilder.CreateTable(
                name: "AppJobTag26",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // One link per (JobId, TagId) pair, so a duplicate insert fails.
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

            migrationBuilder.CreateTable(
                name: "AppJobTag25",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag25", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag25_AppJobQueueTags25_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag25_AppJobs25_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Created before the foreign key below so that MySQL uses this named index for
            // jobId25. MySQL requires an index on a foreign-key column and would otherwise add one
            // of its own.
            migrationBuilder.CreateIndex(
                name: "IX_AppReports_jobId25",
                table: "AppReports",
                column: "jobId25");

            // The primary key leads with JobId, so lookups and cascade deletes coming from the tag
            // side rely on this separate TagId index.
            migrationBuilder.CreateIndex(
                name: "IX_AppJobTag26_TagId",
                table: "AppJobTag26",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_AppJobTag25_TagId",
                table: "AppJobTag25",
                column: "TagId");

            // Restrict, unlike the cascading link tables: deleting an AppJobs25 row that a report
            // still references fails.
            migrationBuilder.AddForeignKey(
                name: "FK_AppReports_AppJobs25_jobId25",
                table: "AppReports",
                column: "jobId25",
                principalTable: "AppJobs25",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This foreign key goes first because MySQL refuses to drop an index that a foreign
            // key still depends on. IX_AppReports_jobId25 is dropped after it.
            migrationBuilder.DropForeignKey(
                name: "FK_AppReports_AppJobs25_jobId25",
                table: "AppReports");

            migrationBuilder.DropTable(
                name: "AppJobTag26");

            migrationBuilder.DropTable(
                name: "AppJobTag25");

            migrationBuilder.DropIndex(
                name: "IX_AppReports_jobId25",
                table: "AppReports");

            // The new job columns carry no keys or indexes here, so they can be dropped once the
            // link tables are gone.
            migrationBuilder.DropColumn(
                name: "JobGuid",
                table: "AppJobs26");

            migrationBuilder.DropColumn(
                name: "Lock",
                table: "AppJobs26");

            migrationBuilder.DropColumn(
                name: "Meta",
                table: "AppJobs26");

            migrationBuilder.DropColumn(
                name: "JobGuid",
                table: "AppJobs25");

            migrationBuilder.DropColumn(
                name: "Lock",
                table: "AppJobs25");

            migrationBuilder.DropColumn(
                name: "Meta",
                table: "AppJobs25");
        }
    }
}
