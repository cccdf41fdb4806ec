using Microsoft.EntityFrameworkCore;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase
{
    public abstract partial class dbLoggingSchemaContext : DbContext
    {
        /// <summary>
        /// Connection String used by the database
        /// </summary>
        private string ConnectionString;

        /// <summary>
        /// Each concrete provider context supplies its own name; the base class never sets it.
        /// </summary>
        public abstract string ProviderName { get; }
    }
}
