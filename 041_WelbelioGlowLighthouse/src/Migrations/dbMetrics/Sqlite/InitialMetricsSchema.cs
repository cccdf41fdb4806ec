using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.Sqlite
{
    public partial class InitialMetricsSchema : Migration
    {
        /// <inheritdoc />
        private void Down_Main(MigrationBuilder migrationBuilder)
        {
            // Reverses the initial schema by dropping every table, so all recorded metric rows are
            // lost and running Up again recreates the tables empty.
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

            // The metadata table is dropped last, after every Entries_ table is gone.
            migrationBuilder.DropTable(
                name: "MetricMetadata");
        }
    }
}
