using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MSSQL
{
    [DbContext(typeof(dbMetricsSchemaContext_MSSQL))]
    [Migration("20250105231400_v0")]
    partial class AddEntriesPrimaryKey
    {
    }
}
