/*
 * Concrete context for the MSSQL provider: it only reports that name through ProviderName and
 * passes both constructors to the base context.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public class dbAppDataSchemaContext_MSSQL : dbAppDataSchemaContext
    {
        public override string ProviderName => "MSSQL";

        public dbAppDataSchemaContext_MSSQL() { }
        public dbAppDataSchemaContext_MSSQL(string ConnectionString) : base(ConnectionString) { }
    }
}
