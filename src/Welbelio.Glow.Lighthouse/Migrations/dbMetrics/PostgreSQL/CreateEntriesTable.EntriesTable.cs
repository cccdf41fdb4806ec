/*
 * Defines one step of a schema migration for a PostgreSQL metrics store. Up_10 creates the Entries
 * table, which has one row per timestamp and metadata key and twenty nullable count columns.
 * Down_10 reverses that step by dropping the same table. Because the two methods are the forward
 * and backward halves of one change, any table rename or replacement in Up_10 needs a matching
 * change in Down_10.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.PostgreSQL
{
    /// <inheritdoc />
    public partial class CreateEntriesTable : Migration
    {
        /// <inheritdoc />
        private void Up_10(MigrationBuilder migrationBuilder)
        {
            // Count01 uses double precision, while Count02 through Count20 use numeric(10,5): ten
            // digits with five after the point. Their magnitudes must therefore stay below 100000,
            // and extra decimals are rounded, so 1.234567 is stored as 1.23457. Timestamp is
            // stored without any time zone.
            migrationBuilder.CreateTable(
                name: "Entries",
                columns: table => new
                {
                    Timestamp = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    MetadataId = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    Count01 = table.Column<double>(type: "double precision", nullable: true),
                    Count02 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count03 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count04 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count05 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count06 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count07 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count08 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count09 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count10 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count11 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count12 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count13 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count14 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count15 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count16 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count17 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count18 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count19 = table.Column<double>(type: "numeric(10,5)", nullable: true),
                    Count20 = table.Column<double>(type: "numeric(10,5)", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows one row per Timestamp and MetadataId pair, so
                    // inserting a second row with the same pair fails.
                    table.PrimaryKey("PK_Entries_QSM", x => new { x.Timestamp, x.MetadataId });
                });
        }

        /// <inheritdoc />
        private void Down_10(MigrationBuilder migrationBuilder)
        {
            // Dropping the table removes every stored entry along with the schema.
            migrationBuilder.DropTable(
                name: "Entries");
        }
    }
}
