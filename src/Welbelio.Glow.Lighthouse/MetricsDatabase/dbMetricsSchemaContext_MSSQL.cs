/*
 * Selects the MSSQL variant of the metrics schema context: it overrides only ProviderName and
 * hands both constructors, with or without a connection string, to the base context.
 */
namespace Welbelio.Glow.Lighthouse.MetricsDatabase
{
    // ########################################################
    // ### MSSQL

    public class dbMetricsSchemaContext_MSSQL : dbMetricsSchemaContext
    {
        public override string ProviderName { get { return "MSSQL"; } }

        public dbMetricsSchemaContext_MSSQL() : base() { }
        public dbMetricsSchemaContext_MSSQL(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
