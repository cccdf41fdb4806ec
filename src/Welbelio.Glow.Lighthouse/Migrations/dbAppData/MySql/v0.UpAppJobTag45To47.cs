#region

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

#endregion

/// <inheritdoc />
public partial class v0 : Migration
{
    /// <summary>
    /// Creates the link table between AppJobs45 and AppJobQueueTags45. Both referenced tables must
    /// already exist when this runs, or the foreign keys cannot be created.
    /// </summary>
    private static void CreateAppJobTag45Table(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
            "AppJobTag45",
            table => new
            {
                JobId = table.Column<Guid>("char(36)", nullable: false, collation: "ascii_general_ci"),
                TagId = table.Column<long>("bigint", nullable: false),
                Properties = table.Column<string>("TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4")
            },
            constraints: table =>
            {
                // The composite key lets a job carry each tag at most once, so inserting the same
                // JobId and TagId pair again fails.
                table.PrimaryKey("PK_AppJobTag45", x => new {x.JobId, x.TagId});
                // Cascade on both keys deletes link rows along with their tag or their job, so no
                // row is left pointing at a missing parent.
                table.ForeignKey(
                    "FK_AppJobTag45_AppJobQueueTags45_TagId",
                    x => x.TagId,
                    "AppJobQueueTags45",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
                // MySQL accepts this key only if JobId has the same char(36) type and ascii
                // collation as AppJobs45.Id.
                table.ForeignKey(
                    "FK_AppJobTag45_AppJobs45_JobId",
                    x => x.JobId,
                    "AppJobs45",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }

    /// <summary>
    /// Same layout as AppJobTag45, linking only AppJobs46 with AppJobQueueTags46, under the same
    /// ordering and key rules.
    /// </summary>
    private static void CreateAppJobTag46Table(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
            "AppJobTag46",
            table => new
            {
                JobId = table.Column<Guid>("char(36)", nullable: false, collation: "ascii_general_ci"),
                TagId = table.Column<long>("bigint", nullable: false),
                Properties = table.Column<string>("TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4")
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppJobTag46", x => new {x.JobId, x.TagId});
                table.ForeignKey(
                    "FK_AppJobTag46_AppJobQueueTags46_TagId",
                    x => x.TagId,
                    "AppJobQueueTags46",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    "FK_AppJobTag46_AppJobs46_JobId",
                    x => x.JobId,
                    "AppJobs46",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }

    /// <summary>
    /// Same layout as AppJobTag45, linking only AppJobs47 with AppJobQueueTags47, under the same
    /// ordering and key rules.
    /// </summary>
    private static void CreateAppJobTag47Table(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
            "AppJobTag47",
            table => new
            {
                JobId = table.Column<Guid>("char(36)", nullable: false, collation: "ascii_general_ci"),
                TagId = table.Column<long>("bigint", nullable: false),
                Properties = table.Column<string>("TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4")
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppJobTag47", x => new {x.JobId, x.TagId});
                table.ForeignKey(
                    "FK_AppJobTag47_AppJobQueueTags47_TagId",
                    x => x.TagId,
                    "AppJobQueueTags47",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    "FK_AppJobTag47_AppJobs47_JobId",
                    x => x.JobId,
                    "AppJobs47",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
