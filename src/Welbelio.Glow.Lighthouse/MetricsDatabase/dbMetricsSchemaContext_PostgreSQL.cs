/*
 * Selects the PostgreSQL variant of the metrics schema context: it overrides only ProviderName and
 * hands both constructors, with or without a connection string, to the base context.
 */
namespace Welbelio.Glow.Lighthouse.MetricsDatabase
{
    // ########################################################
    // ### PostgreSQL

    public class dbMetricsSchemaContext_PostgreSQL : dbMetricsSchemaContext
    {
        public override string ProviderName { get { return "PostgreSQL"; } }

        public dbMetricsSchemaContext_PostgreSQL() : base() { }
        public dbMetricsSchemaContext_PostgreSQL(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
