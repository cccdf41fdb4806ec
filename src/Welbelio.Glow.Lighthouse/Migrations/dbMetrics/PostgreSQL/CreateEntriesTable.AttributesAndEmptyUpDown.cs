using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.PostgreSQL
{
    /// <inheritdoc />
    [DbContext(typeof(dbMetricsSchemaContext_PostgreSQL))]
    [Migration("20250105231404_v0")]
    public partial class CreateEntriesTable : Migration
    {
        /// <inheritdoc />
        private void Up_3(MigrationBuilder migrationBuilder)
        {

        }

        /// <inheritdoc />
        private void Down_3(MigrationBuilder migrationBuilder)
        {

        }
    }
}
