#pragma warning disable 219, 612, 618
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.MySql
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Welbelio.Glow.Lighthouse.LoggingDatabase.dbLoggingSchemaContext_MySql))]
    partial class dbLoggingSchemaContext_MySqlModelSnapshot : global::Microsoft.EntityFrameworkCore.Infrastructure.ModelSnapshot
    {
    }
}
