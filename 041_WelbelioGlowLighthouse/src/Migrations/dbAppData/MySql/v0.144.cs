#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
	using Microsoft.EntityFrameworkCore.Migrations;
	using Microsoft.EntityFrameworkCore.Infrastructure;
    using Welbelio.Glow.Lighthouse.AppDataDatabase;

    [DbContext(typeof(dbAppDataSchemaContext_MySql))]
	[Migration("20240312115834_v0")]
	public partial class v0: Migration
    {
    }
}
#pragma warning restore CA1814
