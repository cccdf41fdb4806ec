using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.MSSQL
{
    [DbContext(typeof(Welbelio.Glow.Lighthouse.LoggingDatabase.dbLoggingSchemaContext_MSSQL))]
    [Migration("20250407082943_v1")]
    public partial class v1 : Migration
    {
    }
}
