namespace Welbelio.Glow.Lighthouse
{
    // ########################################################
    // ### MSSQL

    public class dbMasterSchemaContext_MSSQL : dbMasterSchemaContext
    {
        public override string ProviderName { get { return "MSSQL"; } }

        public dbMasterSchemaContext_MSSQL() : base() { }
        public dbMasterSchemaContext_MSSQL(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
