using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.Sqlite
{
    /// <inheritdoc />
    [DbContext(typeof(dbMetricsSchemaContext_Sqlite))]
    [Migration("20250105231350_v0")]
    public partial class InitialMetricsSchema : Migration
    {
    }
}
