/*
 * Creates the BlockedAuthKeys table for dbMasterSchemaContext, with one text column, KeyId, as its
 * primary key. Up creates the table and Down drops it. BuildTargetModel records the model as it
 * stands after Up, and that model matches the context snapshot.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Welbelio.Glow.Kaleidoscope.Migrations.dbMaster
{
    /// <inheritdoc />
    [DbContext(typeof(dbMasterSchemaContext))]
    [Migration("20231123111945_v0")]
    public class v0 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The maxLength of 256 and nullable false must agree with HasMaxLength(256) and the
            // key in the target model; changing one side alone leaves the schema and model out of
            // step.
            migrationBuilder.CreateTable(
                name: "BlockedAuthKeys",
                columns: table => new
                {
                    KeyId = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false)
                },
                constraints: table =>
                {
                    // The primary key on KeyId lets each blocked key id appear once; inserting a
                    // duplicate fails at the database.
                    table.PrimaryKey("PK_BlockedAuthKeys", x => x.KeyId);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "BlockedAuthKeys");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.0");

            modelBuilder.Entity("Welbelio.Glow.Kaleidoscope.BlockedAuthKey", b =>
                {
                    b.Property<string>("KeyId")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.HasKey("KeyId");

                    b.ToTable("BlockedAuthKeys", (string)null);
                });
#pragma warning restore 612, 618
        }
    }
}
