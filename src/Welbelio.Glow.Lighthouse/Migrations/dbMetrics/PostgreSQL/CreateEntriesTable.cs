/*
 * Reverses this migration by dropping ten metrics tables: nine whose names start with Entries_ and
 * one named MetricMetadata. EF Core runs the drops in the order written when the migration is
 * rolled back, and all rows in those tables are lost.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.PostgreSQL
{
    /// <inheritdoc />
    public partial class CreateEntriesTable : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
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

            // MetricMetadata is dropped last, after every Entries table has been removed.
            migrationBuilder.DropTable(
                name: "MetricMetadata");
        }
    }
}
