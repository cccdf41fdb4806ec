/*
 * Reverts an Entity Framework Core migration by dropping the nine Entries tables and the
 * MetricMetadata table.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.MetricsDatabase;
using Microsoft.EntityFrameworkCore;
using EFCoreSecondLevelCacheInterceptor;
using Pomelo.EntityFrameworkCore.MySql.Storage;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MSSQL
{
    /// <inheritdoc />
    public partial class AddEntriesPrimaryKey : Migration
    {
        /// <summary>
        /// Runs when this migration is rolled back. Each DropTable removes a table along with every
        /// row in it, so a rollback discards the stored data rather than keeping it.
        /// </summary>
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

            // MetricMetadata is dropped last, after all nine entry tables have been removed.
            migrationBuilder.DropTable(
                name: "MetricMetadata");
        }
    }
}
