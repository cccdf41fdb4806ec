/*
 * Concrete context for the MySql provider: it only reports that name through ProviderName and
 * passes both constructors to the base context.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public class dbAppDataSchemaContext_MySql : dbAppDataSchemaContext
    {
        public override string ProviderName => "MySql";

        public dbAppDataSchemaContext_MySql() { }
        public dbAppDataSchemaContext_MySql(string ConnectionString) : base(ConnectionString) { }
    }
}
