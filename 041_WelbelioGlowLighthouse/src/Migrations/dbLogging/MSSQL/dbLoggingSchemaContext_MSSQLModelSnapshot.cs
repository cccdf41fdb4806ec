using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.MSSQL
{
    [DbContext(typeof(dbLoggingSchemaContext_MSSQL))]
    partial class dbLoggingSchemaContext_MSSQLModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Records no entities, so the next generated migration is compared against an empty model.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
#pragma warning restore 612, 618
        }
    }
}
