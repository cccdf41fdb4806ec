using System;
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
        private void Up_11D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppJobTag22",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    FriendlyText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag22", x => new { x.JobId, x.TagId });
                    table.ForeignKey("FK_AppJobTag22_AppJobQueueTags22_TagId", x => x.TagId, "AppJobQueueTags22", "Id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("FK_AppJobTag22_AppJobs22_JobId", x => x.JobId, "AppJobs22", "Id", onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag23",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    FriendlyText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag23", x => new { x.JobId, x.TagId });
                    table.ForeignKey("FK_AppJobTag23_AppJobQueueTags23_TagId", x => x.TagId, "AppJobQueueTags23", "Id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("FK_AppJobTag23_AppJobs23_JobId", x => x.JobId, "AppJobs23", "Id", onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag24",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    FriendlyText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag24", x => new { x.JobId, x.TagId });
                    table.ForeignKey("FK_AppJobTag24_AppJobQueueTags24_TagId", x => x.TagId, "AppJobQueueTags24", "Id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("FK_AppJobTag24_AppJobs24_JobId", x => x.JobId, "AppJobs24", "Id", onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
