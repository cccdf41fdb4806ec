/*
 * Builds the MySQL schema for metrics as two utf8mb4 tables. MetricMetadata describes a metric
 * source, and MetricEntry stores timestamped CPU and memory samples, each tied to one metadata
 * row. The order of steps matters: the principal table is created first, then the dependent table
 * with its foreign key, then the lookup index.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql
{
    /// <inheritdoc />
    public partial class CreateEntries : Migration
    {
        /// <inheritdoc />
        private void Up_5(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "MetricMetadata",
                columns: table => new
                {
                    idMetadata = table.Column<int>(type: "int(11)", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    NTFSid = table.Column<long>(type: "bigint(20)", nullable: true),
                    Volume = table.Column<long>(type: "bigint(20)", nullable: true),
                    Frequency = table.Column<long>(type: "bigint(20)", nullable: true),
                    Type = table.Column<string>(type: "varchar(36)", maxLength: 36, nullable: true),
                    Identifier = table.Column<string>(type: "varchar(68)", maxLength: 68, nullable: true)
                },
                constraints: table =>
                {
                    // The auto-incremented idMetadata is the value that MetricEntry.MetadataId
                    // must hold.
                    table.PrimaryKey("PK_MetricMetadata", x => x.idMetadata);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Created second because its foreign key needs MetricMetadata to exist already.
            migrationBuilder.CreateTable(
                name: "MetricEntry",
                columns: table => new
                {
                    idEntry = table.Column<long>(type: "bigint(20)", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    MetadataId = table.Column<int>(type: "int(11)", nullable: false),
                    Timestamp = table.Column<DateTime>(type: "timestamp", nullable: false),
                    CPU = table.Column<float>(type: "float", nullable: false),
                    MemoryMB = table.Column<float>(type: "float", nullable: false)
                },
                constraints: table =>
                {
                    // This key name matches the one the target model sets with HasName, so the
                    // model and the schema agree.
                    table.PrimaryKey("PK_Entries_QES", x => x.idEntry);
                    // MetadataId is non-nullable, so every entry needs an existing metadata row,
                    // and deleting that row also deletes all its entries.
                    table.ForeignKey(
                        name: "FK",
                        column: x => x.MetadataId,
                        principalTable: "MetricMetadata",
                        principalColumn: "idMetadata",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // MetadataId comes first in this index, so a lookup for one source over a time range
            // can seek on it, and the index also covers the foreign key column.
            migrationBuilder.CreateIndex(
                name: "MetadataId",
                table: "MetricEntry",
                columns: new[] { "MetadataId", "Timestamp" });
        }
    }
}
