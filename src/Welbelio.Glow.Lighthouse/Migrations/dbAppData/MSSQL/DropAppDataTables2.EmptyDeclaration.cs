#nullable disable

using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
