namespace Welbelio.Glow.Lighthouse.LoggingDatabase
{
    // ########################################################
    // ### PostgreSQL

    public class dbLoggingSchemaContext_PostgreSQL : dbLoggingSchemaContext
    {
        public override string ProviderName { get { return "PostgreSQL"; } }

        public dbLoggingSchemaContext_PostgreSQL() : base() { }
        public dbLoggingSchemaContext_PostgreSQL(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
