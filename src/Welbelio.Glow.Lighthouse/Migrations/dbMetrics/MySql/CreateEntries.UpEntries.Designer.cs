#pragma warning disable CA1308

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql
{
    using System;
    using Microsoft.EntityFrameworkCore.Migrations;

    public partial class CreateEntries : Migration
    {
        private void Up_2D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "Entries",
                columns: table => new
                {
                    Timestamp = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    MetadataId = table.Column<long>(type: "bigint", nullable: false),
                    PipelineExecutionFromStart = table.Column<TimeSpan>(type: "time(6)", nullable: false),
                    PipelineExecutionFromLast = table.Column<TimeSpan>(type: "time(6)", nullable: false),
                    M1AcquisitionLatency = table.Column<TimeSpan>(type: "time(6)", nullable: false),
                    M2Received = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    M2Code = table.Column<int>(type: "int", nullable: false),
                    M2Description = table.Column<string>(type: "longtext", nullable: true, collation: "utf8mb4_0900_ai_ci"),
                    M2Data = table.Column<string>(type: "longtext", nullable: true, collation: "utf8mb4_0900_ai_ci"),
                    M2RequestLatency = table.Column<TimeSpan>(type: "time(6)", nullable: false),
                    M2ResponseLatency = table.Column<TimeSpan>(type: "time(6)", nullable: false),
                    M3Received = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    M3Code = table.Column<int>(type: "int", nullable: false),
                    M3Description = table.Column<string>(type: "longtext", nullable: true, collation: "utf8mb4_0900_ai_ci"),
                    M3Data = table.Column<string>(type: "longtext", nullable: true, collation: "utf8mb4_0900_ai_ci"),
                    M3RequestLatency = table.Column<TimeSpan>(type: "time(6)", nullable: false),
                    M3ResponseLatency = table.Column<TimeSpan>(type: "time(6)", nullable: false),
                    M4AnalysisResult = table.Column<int>(type: "int", nullable: false),
                    M5AnalysisLatency = table.Column<TimeSpan>(type: "time(6)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Entries_QE", x => new { x.Timestamp, x.MetadataId });
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
#pragma warning restore CA1308
