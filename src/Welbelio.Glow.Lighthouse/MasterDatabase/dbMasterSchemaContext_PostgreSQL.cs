namespace Welbelio.Glow.Lighthouse
{
    // ########################################################
    // ### PostgreSQL

    public class dbMasterSchemaContext_PostgreSQL : dbMasterSchemaContext
    {
        public override string ProviderName { get { return "PostgreSQL"; } }

        public dbMasterSchemaContext_PostgreSQL() : base() { }
        public dbMasterSchemaContext_PostgreSQL(string ConnectionString) : base(ConnectionString) { }
    }

    // ########################################################
}
