/*
 * Selects the MySql variant of the metrics schema context: it overrides only ProviderName and
 * hands both constructors, with or without a connection string, to the base context.
 */
namespace Welbelio.Glow.Lighthouse.MetricsDatabase
{
    // ########################################################
    // ### MySql

    public class dbMetricsSchemaContext_MySql : dbMetricsSchemaContext
    {
        public override string ProviderName { get { return "MySql"; } }

        public dbMetricsSchemaContext_MySql() : base() { }
        public dbMetricsSchemaContext_MySql(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
