/*
 * Builds and removes the MySQL table Entries as one part of the partial CreateEntries migration.
 * Up_6 creates the table with its key, and Down_6 drops it, so the two undo each other. Each row
 * holds up to 21 double values for one metadata id at one timestamp.
 */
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
        private void Up_6(MigrationBuilder migrationBuilder)
        {
            // Timestamp, MetadataId and Level0 are non-nullable, so an insert must supply all
            // three. Level1 through Level20 are nullable, so a row can fill only as many levels as
            // it has, for example Level0 to Level3 with the rest left null.
            migrationBuilder.CreateTable(
                name: "Entries",
                columns: table => new
                {
                    Timestamp = table.Column<DateTime>(type: "timestamp", nullable: false),
                    MetadataId = table.Column<uint>(type: "int unsigned", nullable: false),
                    Level0 = table.Column<double>(type: "double", nullable: false),
                    Level1 = table.Column<double>(type: "double", nullable: true),
                    Level2 = table.Column<double>(type: "double", nullable: true),
                    Level3 = table.Column<double>(type: "double", nullable: true),
                    Level4 = table.Column<double>(type: "double", nullable: true),
                    Level5 = table.Column<double>(type: "double", nullable: true),
                    Level6 = table.Column<double>(type: "double", nullable: true),
                    Level7 = table.Column<double>(type: "double", nullable: true),
                    Level8 = table.Column<double>(type: "double", nullable: true),
                    Level9 = table.Column<double>(type: "double", nullable: true),
                    Level10 = table.Column<double>(type: "double", nullable: true),
                    Level11 = table.Column<double>(type: "double", nullable: true),
                    Level12 = table.Column<double>(type: "double", nullable: true),
                    Level13 = table.Column<double>(type: "double", nullable: true),
                    Level14 = table.Column<double>(type: "double", nullable: true),
                    Level15 = table.Column<double>(type: "double", nullable: true),
                    Level16 = table.Column<double>(type: "double", nullable: true),
                    Level17 = table.Column<double>(type: "double", nullable: true),
                    Level18 = table.Column<double>(type: "double", nullable: true),
                    Level19 = table.Column<double>(type: "double", nullable: true),
                    Level20 = table.Column<double>(type: "double", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows one row per (Timestamp, MetadataId) pair, and a
                    // duplicate pair is rejected on insert. The index prefix lengths are zero for
                    // both key columns, so neither column is indexed by a prefix.
                    table.PrimaryKey("PK_Entries_QSM", x => new { x.Timestamp, x.MetadataId })
                        .Annotation("MySql:IndexPrefixLength", new[] { 0, 0 }); ;
                });
        }

        /// <inheritdoc />
        private void Down_6(MigrationBuilder migrationBuilder)
        {
            // This drops the whole table, so every stored entry is lost when this step is
            // reverted.
            migrationBuilder.DropTable(
                name: "Entries");
        }
    }
}
