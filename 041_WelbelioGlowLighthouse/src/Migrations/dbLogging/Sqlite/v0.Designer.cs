using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.Sqlite
{
    [DbContext(typeof(dbLoggingSchemaContext_Sqlite))]
    [Migration("20250219204114_v0")]
    public partial class v0 : Migration
    {
    }
}
