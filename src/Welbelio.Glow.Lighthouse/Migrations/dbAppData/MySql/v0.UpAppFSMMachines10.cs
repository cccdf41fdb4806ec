#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using System;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_88(MigrationBuilder migrationBuilder)
        {
            // Each row is one state machine. OSPlatformSupport is bit(3) mapped to ulong, so only
            // values 0 to 7 fit, three flag bits at most. Definition, Directories and FilesToWatch
            // are strings stored as longblob, so they are held as raw bytes. The datetime(6)
            // columns keep microseconds but no time zone.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines10",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    BucketId = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "varchar(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Description = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    OSPlatformSupport = table.Column<ulong>(type: "bit(3)", nullable: false),
                    FSMStatus = table.Column<int>(type: "int", nullable: false),
                    Definition = table.Column<string>(type: "longblob", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    DefinitionType = table.Column<int>(type: "int", nullable: false),
                    TreeStatisticsPersistence = table.Column<int>(type: "int", nullable: false),
                    TreeStatisticsSampling = table.Column<int>(type: "int", nullable: false),
                    TreeStatisticsSamplingPeriod = table.Column<int>(type: "int", nullable: false),
                    TreeStatisticsLastSampleOn = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    TreeStatisticsLastSampledSeconds = table.Column<double>(type: "double", nullable: false),
                    TreeStatisticsLastSampledSecondsPerEvaluation = table.Column<double>(type: "double", nullable: false),
                    TreeStatisticsLastSampleOldestDate = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    TreeStatisticsSamplesTotal = table.Column<int>(type: "int", nullable: false),
                    TreeStatisticsSamplesErrors = table.Column<int>(type: "int", nullable: false),
                    TreePeriodicity = table.Column<int>(type: "int", nullable: false),
                    TreeJitter = table.Column<int>(type: "int", nullable: false),
                    HologramStorageMultiplier = table.Column<int>(type: "int", nullable: false),
                    UseHostDirectories = table.Column<bool>(type: "bit", nullable: false),
                    UseRelativeDirectories = table.Column<bool>(type: "bit", nullable: false),
                    Directories = table.Column<string>(type: "longblob", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FilesToWatch = table.Column<string>(type: "longblob", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // Id is an auto-increment identity, so inserts leave it to MySQL rather than
                    // supplying a value.
                    table.PrimaryKey("PK_AppFSMMachines10", x => x.Id);
                    // AppFSMBuckets10 must already exist with an Id column when this runs, or
                    // creating the constraint fails. BucketId is not nullable, so every machine
                    // belongs to exactly one bucket. Deleting that bucket deletes its machines
                    // with it, so code reading machines cannot rely on them outliving their
                    // bucket.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines10_AppFSMBuckets10_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
