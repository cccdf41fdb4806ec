using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql
{
    /// <inheritdoc />
    [DbContext(typeof(MetricsDatabase.dbMetricsSchemaContext_MySql))]
    [Migration("20250105231355_v0")]
    public partial class CreateEntries : Migration
    {
    }
}
