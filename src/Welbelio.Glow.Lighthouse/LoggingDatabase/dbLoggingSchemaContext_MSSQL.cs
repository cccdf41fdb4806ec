namespace Welbelio.Glow.Lighthouse.LoggingDatabase
{
    // ########################################################
    // ### MSSQL

    public class dbLoggingSchemaContext_MSSQL : dbLoggingSchemaContext
    {
        public override string ProviderName { get { return "MSSQL"; } }

        public dbLoggingSchemaContext_MSSQL() : base() { }
        public dbLoggingSchemaContext_MSSQL(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
