using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
    }
}
