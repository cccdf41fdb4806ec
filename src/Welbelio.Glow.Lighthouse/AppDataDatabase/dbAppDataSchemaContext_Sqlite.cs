/*
 * Concrete context for the Sqlite provider: it only reports that name through ProviderName and
 * passes both constructors to the base context.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public class dbAppDataSchemaContext_Sqlite : dbAppDataSchemaContext
    {
        public override string ProviderName => "Sqlite";

        public dbAppDataSchemaContext_Sqlite() { }
        public dbAppDataSchemaContext_Sqlite(string ConnectionString) : base(ConnectionString) { }
    }
}
