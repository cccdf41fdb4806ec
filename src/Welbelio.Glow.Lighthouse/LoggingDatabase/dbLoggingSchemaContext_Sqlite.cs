namespace Welbelio.Glow.Lighthouse.LoggingDatabase
{
    // ########################################################
    // ### Sqlite

    public class dbLoggingSchemaContext_Sqlite : dbLoggingSchemaContext
    {
        public override string ProviderName { get { return "Sqlite"; } }

        public dbLoggingSchemaContext_Sqlite() : base() { }
        public dbLoggingSchemaContext_Sqlite(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
