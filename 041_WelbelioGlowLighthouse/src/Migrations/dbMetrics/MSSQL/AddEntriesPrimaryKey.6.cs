using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MSSQL
{
    /// <inheritdoc />
    public partial class AddEntriesPrimaryKey : Migration
    {
    }
}
