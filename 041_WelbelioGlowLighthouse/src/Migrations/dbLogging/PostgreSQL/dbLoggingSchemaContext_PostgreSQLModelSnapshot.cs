#pragma warning disable EF1001
#pragma warning disable IDE1006
using Welbelio.Glow.Lighthouse.LoggingDatabase;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using MySqlConnector;

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.PostgreSQL
{
    partial class dbLoggingSchemaContext_PostgreSQLModelSnapshot : ModelSnapshot
    {
    }
}
#pragma warning restore EF1001
#pragma warning restore IDE1006
