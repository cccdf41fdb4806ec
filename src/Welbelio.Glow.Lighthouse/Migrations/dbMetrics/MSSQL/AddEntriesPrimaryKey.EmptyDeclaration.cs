using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MSSQL {
    /// <inheritdoc />
    public partial class AddEntriesPrimaryKey : Migration {
    }
}
