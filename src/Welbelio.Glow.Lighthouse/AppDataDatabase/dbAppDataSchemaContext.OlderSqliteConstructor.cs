/*
 * Adds a constructor that stores a database location, which ToString then turns into a connection
 * string.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public partial class dbAppDataSchemaContext : DbContext
    {
        private static object _contextLock = new object();

        private readonly string dbLocation = null;

        public dbAppDataSchemaContext(string dbLocation)
        {
            this.dbLocation = dbLocation;
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        public override string ToString()
        {
            // A null location gives just "Data Source = ", because string concatenation treats
            // null as empty.
            return "Data Source = " + dbLocation;
        }
    }
}
