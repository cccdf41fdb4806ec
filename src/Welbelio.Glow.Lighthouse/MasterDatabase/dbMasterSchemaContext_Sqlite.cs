namespace Welbelio.Glow.Lighthouse
{
    // ########################################################
    // ### Sqlite

    public class dbMasterSchemaContext_Sqlite : dbMasterSchemaContext
    {
        public override string ProviderName { get { return "Sqlite"; } }

        public dbMasterSchemaContext_Sqlite() : base() { }
        public dbMasterSchemaContext_Sqlite(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
