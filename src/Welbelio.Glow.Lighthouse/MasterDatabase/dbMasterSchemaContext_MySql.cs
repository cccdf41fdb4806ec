namespace Welbelio.Glow.Lighthouse
{
    // ########################################################
    // ### MySql

    public class dbMasterSchemaContext_MySql : dbMasterSchemaContext
    {
        public override string ProviderName { get { return "MySql"; } }

        public dbMasterSchemaContext_MySql() : base() { }
        public dbMasterSchemaContext_MySql(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
