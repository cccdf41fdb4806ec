/*
 * Describes the current database model for dbMasterSchemaContext, which has one entity,
 * BlockedAuthKey, stored in the BlockedAuthKeys table. EF Core compares this snapshot with the
 * live model when a migration is added, so it must match the target model of the latest migration,
 * v0.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Welbelio.Glow.Kaleidoscope.Migrations.dbMaster
{
    [DbContext(typeof(dbMasterSchemaContext))]
    internal class dbMasterSchemaContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.0");

            modelBuilder.Entity("Welbelio.Glow.Kaleidoscope.BlockedAuthKey", b =>
                {
                    // KeyId is both the only column and the primary key, capped at 256 characters.
                    b.Property<string>("KeyId")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.HasKey("KeyId");

                    b.ToTable("BlockedAuthKeys", (string)null);
                });
        }
    }
}
#pragma warning restore 612, 618
