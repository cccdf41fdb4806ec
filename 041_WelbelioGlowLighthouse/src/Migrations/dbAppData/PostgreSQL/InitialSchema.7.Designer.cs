#pragma warning disable 1591

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Welbelio.Glow.Lighthouse.AppDataDatabase.dbAppDataSchemaContext_PostgreSQL))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20240312115858_v0")]
    public partial class InitialSchema : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
