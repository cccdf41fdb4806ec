/*
 * Rolls back this Entity Framework Core migration by dropping ten tables in the listed order: nine
 * Entries_ tables, then MetricMetadata.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql
{
    /// <inheritdoc />
    public partial class CreateEntries : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each DropTable removes the table with every row it holds, so rolling back loses the
            // stored entries.
            migrationBuilder.DropTable(
                name: "Entries_E");

            migrationBuilder.DropTable(
                name: "Entries_Q");

            migrationBuilder.DropTable(
                name: "Entries_QE");

            migrationBuilder.DropTable(
                name: "Entries_QES");

            migrationBuilder.DropTable(
                name: "Entries_QESM");

            migrationBuilder.DropTable(
                name: "Entries_QESMEp");

            migrationBuilder.DropTable(
                name: "Entries_QS");

            migrationBuilder.DropTable(
                name: "Entries_QSM");

            migrationBuilder.DropTable(
                name: "Entries_QSMEp");

            // MetricMetadata is dropped last, after all nine Entries tables.
            migrationBuilder.DropTable(
                name: "MetricMetadata");
        }
    }
}
