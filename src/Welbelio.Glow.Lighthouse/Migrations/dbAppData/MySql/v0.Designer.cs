using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    partial class v0
    {
        /// <inheritdoc />
        private void BuildTargetModel_Designer(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "9.0.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.p2b", b =>
                {
                    b.Property<long>("id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<long>("id"));

                    b.Property<string>("bee_id")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("beam_id")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("changed")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("created")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("fbr_id")
                        .IsRequired()
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long?>("fsm_id")
                        .HasColumnType("bigint");

                    b.Property<string>("fsm_params")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<string>("pod_id")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("uuid")
                        .IsRequired()
                        .HasColumnType("varchar(255)");

                    b.Property<int>("organizationId")
                        .HasColumnType("int");

                    b.HasKey("id")
                        .HasName("PK_AppFSMBuckets26");

                    b.ToTable("p2b", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.s2b", b =>
                {
                    b.Property<long>("id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<long>("id"));

                    b.Property<string>("bee_id")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("beam_id")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("changed")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("created")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("fbr_id")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long?>("fsm_id")
                        .HasColumnType("bigint");

                    b.Property<string>("fsm_params")
                        .HasColumnType("longtext");

                    b.Property<string>("pod_id")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("uuid")
                        .HasColumnType("varchar(255)");

                    b.Property<int>("organizationId")
                        .HasColumnType("int");

                    b.HasKey("id")
                        .HasName("PK_AppFSMBuckets27");

                    b.ToTable("s2b", (string)null);
                });
#pragma warning restore 612, 618
        }
    }
}
