/*
 * Creates three MySQL link tables, AppJobTag43, AppJobTag44 and AppJobTag45, each joining a job to
 * a tag through a composite primary key and two cascading foreign keys. The three blocks are
 * identical except for the numeric suffix, which also picks the AppJobs and AppJobQueueTags tables
 * they reference. Because each table declares foreign keys, the referenced job and tag tables with
 * that suffix must already exist when Up_6 runs.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using System;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_6(
            MigrationBuilder migrationBuilder
        )
        {
            // TagId is an unsigned tinyint, so it holds 0 to 255, and the referenced
            // AppJobQueueTags43.Id column must have a compatible type for MySQL to accept the key.
            migrationBuilder.CreateTable("AppJobTag43",
                table =>
                    new
                    {
                        JobId = table.Column<Guid>("uuid", nullable: false),
                        TagId = table.Column<byte>("tinyint unsigned", nullable: false)
                    },
                constraints: table =>
                {
                    // With the (JobId, TagId) pair as key, a job carries each tag at most once;
                    // job G tagged 3 and 7 gives two rows, and a second (G, 3) row is rejected.
                    table.PrimaryKey("PK_AppJobTag43", x => new
                    {
                        x.JobId,
                        x.TagId
                    });
                    // Deleting a tag from AppJobQueueTags43 also deletes every link row that uses
                    // it, so no row points at a missing tag.
                    table.ForeignKey(
                        "FK_AppJobTag43_AppJobQueueTags43_TagId",
                        x => x.TagId,
                        "AppJobQueueTags43",
                        "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs43 removes all of its tag links in the same way.
                    table.ForeignKey(
                        "FK_AppJobTag43_AppJobs43_JobId",
                        x => x.JobId,
                        "AppJobs43",
                        "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Same layout as AppJobTag43, but its keys point at the 44 job and tag tables.
            migrationBuilder.CreateTable("AppJobTag44",
                table =>
                    new
                    {
                        JobId = table.Column<Guid>("uuid", nullable: false),
                        TagId = table.Column<byte>("tinyint unsigned", nullable: false)
                    },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag44", x => new
                    {
                        x.JobId,
                        x.TagId
                    });
                    table.ForeignKey(
                        "FK_AppJobTag44_AppJobQueueTags44_TagId",
                        x => x.TagId,
                        "AppJobQueueTags44",
                        "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        "FK_AppJobTag44_AppJobs44_JobId",
                        x => x.JobId,
                        "AppJobs44",
                        "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Same layout again, with keys pointing at the 45 job and tag tables.
            migrationBuilder.CreateTable("AppJobTag45",
                table =>
                    new
                    {
                        JobId = table.Column<Guid>("uuid", nullable: false),
                        TagId = table.Column<byte>("tinyint unsigned", nullable: false)
                    },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag45", x => new
                    {
                        x.JobId,
                        x.TagId
                    });
                    table.ForeignKey(
                        "FK_AppJobTag45_AppJobQueueTags45_TagId",
                        x => x.TagId,
                        "AppJobQueueTags45",
                        "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        "FK_AppJobTag45_AppJobs45_JobId",
                        x => x.JobId,
                        "AppJobs45",
                        "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
