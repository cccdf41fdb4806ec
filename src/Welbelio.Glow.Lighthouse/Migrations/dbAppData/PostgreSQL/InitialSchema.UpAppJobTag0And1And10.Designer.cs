using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_20D(MigrationBuilder migrationBuilder)
        {

            migrationBuilder.CreateTable(
                name: "AppJobTag0",
                columns: table => new
                {
                    TagId = table.Column<Guid>(type: "uuid", nullable: false),
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag0", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag0_AppJobQueueTags0_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag0_AppJobs0_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag1",
                columns: table => new
                {
                    TagId = table.Column<Guid>(type: "uuid", nullable: false),
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag1", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag1_AppJobQueueTags1_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag1_AppJobs1_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag10",
                columns: table => new
                {
                    TagId = table.Column<Guid>(type: "uuid", nullable: false),
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag10", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag10_AppJobQueueTags10_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag10_AppJobs10_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
