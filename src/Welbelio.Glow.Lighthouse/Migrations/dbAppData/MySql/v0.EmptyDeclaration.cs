#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
	using Microsoft.EntityFrameworkCore.Migrations;
	using Microsoft.EntityFrameworkCore.Infrastructure;
    using Welbelio.Glow.Lighthouse.AppDataDatabase;

	public partial class v0: Migration
    {
    }
}
#pragma warning restore CA1814
