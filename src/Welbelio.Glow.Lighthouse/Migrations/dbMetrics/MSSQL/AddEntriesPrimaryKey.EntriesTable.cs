using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#if NET9_0
#nullable disable
#endif

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MSSQL
{
    public partial class AddEntriesPrimaryKey : Migration
    {
        private void Up_7(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "Entries",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "bigint", nullable: false),
                    MetadataId = table.Column<long>(type: "bigint", nullable: false),
                    Metric_1_hex_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_2_hex_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_3_hex_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_4_hex_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_5_hex_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_6_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_7_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_8_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_9_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_10_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_11_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_12_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_13_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_14_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_15_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_16_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_17_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Metric_18_string_id = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Entries_QESM", x => new { x.Timestamp, x.MetadataId });
                });
        }

        private void Down_7(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "Entries");

        }
    }
}
