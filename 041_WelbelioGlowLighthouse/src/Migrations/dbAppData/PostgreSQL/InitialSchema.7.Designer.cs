#pragma warning disable 1591

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
