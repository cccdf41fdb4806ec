namespace Welbelio.Glow.Lighthouse.LoggingDatabase
{
    // ########################################################
    // ### MySql

    public class dbLoggingSchemaContext_MySql : dbLoggingSchemaContext
    {
        public override string ProviderName { get { return "MySql"; } }

        public dbLoggingSchemaContext_MySql() : base() { }
        public dbLoggingSchemaContext_MySql(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
