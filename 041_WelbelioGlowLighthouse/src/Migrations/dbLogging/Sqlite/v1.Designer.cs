using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.Sqlite
{
    [DbContext(typeof(dbLoggingSchemaContext_Sqlite))]
    [Migration("20250407082921_v1")]
    partial class v1
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "9.0.0");
#pragma warning restore 612, 618
        }
    }
}
