#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.Sqlite
{
    /// <inheritdoc />
    [DbContext(typeof(dbLoggingSchemaContext_Sqlite))]
    [Migration("20250704054431_v2")]
    public partial class v2 : Migration
    {
    }
}
