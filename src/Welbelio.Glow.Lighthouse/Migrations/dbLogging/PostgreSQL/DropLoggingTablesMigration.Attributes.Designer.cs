using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.PostgreSQL
{
    [DbContext(typeof(dbLoggingSchemaContext_PostgreSQL))]
    [Migration("20250219204148_v0")]
    public partial class DropLoggingTablesMigration : Migration
    {
    }
}
