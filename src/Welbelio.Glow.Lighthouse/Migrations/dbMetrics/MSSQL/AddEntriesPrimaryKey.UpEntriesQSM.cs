/*
 * Creates the Entries_QSM table, keyed on the pair of timestamp and metadata id, as one numbered
 * step of this migration.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MSSQL
{
    /// <summary>
    /// v0
    /// </summary>
    public partial class AddEntriesPrimaryKey : Migration
    {
        private void Up_9(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-nullable, which SQL Server requires of primary key columns.
            migrationBuilder.CreateTable(
                name: "Entries_QSM",
                columns: table => new
                {
                    Timestamp = table.Column<DateTime>(type: "datetime2", nullable: false),
                    MetadataId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Composite key: a timestamp may repeat under different metadata ids, but a
                    // duplicate pair is rejected.
                    table.PrimaryKey("PK_Entries_QSM", x => new { x.Timestamp, x.MetadataId });
                });
        }

        private void Down_9(MigrationBuilder migrationBuilder)
        {
        }
    }
}
