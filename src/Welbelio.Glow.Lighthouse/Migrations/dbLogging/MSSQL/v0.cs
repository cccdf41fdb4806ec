using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.MSSQL
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
    }
}
