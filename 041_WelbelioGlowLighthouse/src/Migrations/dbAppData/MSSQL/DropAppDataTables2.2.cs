#nullable disable

using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(dbAppDataSchemaContext_MSSQL))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20250704054107_v1")]
    public partial class DropAppDataTables2 : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
