/*
 * Snapshot of the SQLite application-data model, tied to dbAppDataSchemaContext_Sqlite by the
 * DbContext attribute. Entity Framework Core compares against it when generating migrations.
 */
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    [DbContext(typeof(dbAppDataSchemaContext_Sqlite))]
    partial class dbAppDataSchemaContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
            // The snapshot model declares no entity types, only the version annotation.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.2");
        }
    }
}
