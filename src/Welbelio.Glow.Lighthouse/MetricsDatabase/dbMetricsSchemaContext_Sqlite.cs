/*
 * Selects the Sqlite variant of the metrics schema context: it overrides only ProviderName and
 * hands both constructors, with or without a connection string, to the base context.
 */
namespace Welbelio.Glow.Lighthouse.MetricsDatabase
{
    // ########################################################
    // ### Sqlite

    public class dbMetricsSchemaContext_Sqlite : dbMetricsSchemaContext
    {
        public override string ProviderName { get { return "Sqlite"; } }

        public dbMetricsSchemaContext_Sqlite() : base() { }
        public dbMetricsSchemaContext_Sqlite(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
