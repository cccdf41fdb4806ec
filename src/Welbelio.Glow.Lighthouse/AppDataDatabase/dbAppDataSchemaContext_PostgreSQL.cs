/*
 * Concrete context for the PostgreSQL provider: it reports that name through ProviderName, and
 * both constructors simply call the matching base constructor.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public class dbAppDataSchemaContext_PostgreSQL : dbAppDataSchemaContext
    {
        public override string ProviderName => "PostgreSQL";

        public dbAppDataSchemaContext_PostgreSQL() { }
        public dbAppDataSchemaContext_PostgreSQL(string ConnectionString) : base(ConnectionString) { }
    }
}
