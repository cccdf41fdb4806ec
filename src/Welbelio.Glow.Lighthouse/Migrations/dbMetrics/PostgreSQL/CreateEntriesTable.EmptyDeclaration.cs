#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.PostgreSQL
{
    /// <inheritdoc />
    public partial class CreateEntriesTable: Migration
    {
    }
}
