using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using Welbelio.Database;
using Welbelio.Glow.Base;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    [DbContext(typeof(dbAppDataSchemaContext))]
    [Migration("20251214200332_v0")]
    partial class v0
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "9.0.12");

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.ActionData", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("ActionId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("BucketId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("MachineId")
                        .HasColumnType("TEXT");

                    b.Property<string>("data")
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ActionId");

                    b.HasIndex("BucketId");

                    b.HasIndex("MachineId");

                    b.ToTable("ActionData");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Actuator", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("ActionId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("BucketId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("MachineId")
                        .HasColumnType("TEXT");

                    b.Property<string>("data")
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ActionId");

                    b.HasIndex("BucketId");

                    b.HasIndex("MachineId");

                    b.ToTable("Actuators");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Bucket", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("ActionDataId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ConfigurationChecksum")
                        .HasMaxLength(64)
                        .HasColumnType("TEXT");

                    b.Property<string>("ConfigurationType")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("DefinitionId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("StateMachineId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ActionDataId");

                    b.HasIndex("DefinitionId")
                        .IsUnique();

                    b.HasIndex("StateMachineId");

                    b.ToTable("Buckets");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.BucketDefinition", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("ActionDataId")
                        .HasColumnType("TEXT");

                    b.Property<string>("AllowedChannelsJson")
                        .HasColumnType("TEXT");

                    b.Property<string>("Color")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT")
                        .HasDefaultValue("#007bff");

                    b.Property<string>("ConfigName")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasMaxLength(1000)
                        .HasColumnType("TEXT");

                    b.Property<string>("Icon")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT")
                        .HasDefaultValue("fa-cube");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("OperationMode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT")
                        .HasDefaultValue("StateMachine");

                    b.Property<Guid?>("StateMachineId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("SupportsPersistentSubscription")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool>("SupportsRead")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool>("SupportsWrite")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.HasKey("Id");

                    b.HasIndex("ActionDataId");

                    b.HasIndex("StateMachineId");

                    b.ToTable("BucketDefinitions");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Machine", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("ActionDataId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("AppId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("BucketId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ActionDataId");

                    b.HasIndex("BucketId");

                    b.ToTable("AppFSMMachines23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.MachineAction", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<bool>("AlwaysOn")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("GuardActionId")
                        .HasColumnType("TEXT")
                        .HasColumnName("GuardActionId");

                    b.Property<Guid?>("MachineId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("MachineId");

                    b.ToTable("ActionsActions23", (string)null);
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Property", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("BucketId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("FsmBucketId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("MachineId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(128)
                        .HasColumnType("TEXT");

                    b.Property<string>("Value")
                        .HasMaxLength(1256)
                        .HasColumnType("TEXT");

                    b.Property<int>("Version")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("Id");

                    b.HasIndex("BucketId");

                    b.HasIndex("MachineId");

                    b.ToTable("Properties");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.PropertyData", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("ActionId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("BucketId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("MachineId")
                        .HasColumnType("TEXT");

                    b.Property<string>("data")
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ActionId");

                    b.HasIndex("BucketId");

                    b.HasIndex("MachineId");

                    b.ToTable("PropertyData");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Sensor", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("ActionId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("BucketId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("MachineId")
                        .HasColumnType("TEXT");

                    b.Property<string>("data")
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ActionId");

                    b.HasIndex("BucketId");

                    b.HasIndex("MachineId");

                    b.ToTable("Sensors");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.StateMachine", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("StateMachineGraph")
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("StateMachines");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.ActionData", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.MachineAction", "MachineAction")
                        .WithMany("Data")
                        .HasForeignKey("ActionId");

                    b.HasOne("Welbelio.Glow.Base.Entities.Bucket", null)
                        .WithMany("Data")
                        .HasForeignKey("BucketId");

                    b.HasOne("Welbelio.Glow.Base.Entities.Machine", null)
                        .WithMany("Data")
                        .HasForeignKey("MachineId");

                    b.Navigation("MachineAction");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Actuator", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.MachineAction", "MachineAction")
                        .WithMany("Actuators")
                        .HasForeignKey("ActionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.Bucket", null)
                        .WithMany("Actuators")
                        .HasForeignKey("BucketId");

                    b.HasOne("Welbelio.Glow.Base.Entities.Machine", null)
                        .WithMany("Actuators")
                        .HasForeignKey("MachineId");

                    b.Navigation("MachineAction");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Bucket", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.ActionData", "actionData")
                        .WithMany()
                        .HasForeignKey("ActionDataId");

                    b.HasOne("Welbelio.Glow.Base.Entities.BucketDefinition", "definition")
                        .WithOne()
                        .HasForeignKey("Welbelio.Glow.Base.Entities.Bucket", "DefinitionId");

                    b.HasOne("Welbelio.Glow.Base.Entities.StateMachine", "StateMachine")
                        .WithMany()
                        .HasForeignKey("StateMachineId");

                    b.Navigation("StateMachine");

                    b.Navigation("actionData");

                    b.Navigation("definition");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.BucketDefinition", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.ActionData", "ExecutionData")
                        .WithMany()
                        .HasForeignKey("ActionDataId");

                    b.HasOne("Welbelio.Glow.Base.Entities.StateMachine", "StateMachine")
                        .WithMany()
                        .HasForeignKey("StateMachineId");

                    b.Navigation("ExecutionData");

                    b.Navigation("StateMachine");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Machine", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.ActionData", "actionData")
                        .WithMany()
                        .HasForeignKey("ActionDataId");

                    b.HasOne("Welbelio.Glow.Base.Entities.Bucket", "Bucket")
                        .WithMany("AppFSMMachines23")
                        .HasForeignKey("BucketId");

                    b.Navigation("Bucket");

                    b.Navigation("actionData");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.MachineAction", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.Machine", null)
                        .WithMany("ActionsActions23")
                        .HasForeignKey("MachineId");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Property", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.Bucket", null)
                        .WithMany("ConfigValues")
                        .HasForeignKey("BucketId");

                    b.HasOne("Welbelio.Glow.Base.Entities.Bucket", null)
                        .WithMany()
                        .HasForeignKey("FsmBucketId");

                    b.HasOne("Welbelio.Glow.Base.Entities.Machine", null)
                        .WithMany()
                        .HasForeignKey("MachineId");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.PropertyData", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.MachineAction", "MachineAction")
                        .WithMany("ActionsProperties")
                        .HasForeignKey("ActionId");

                    b.HasOne("Welbelio.Glow.Base.Entities.Bucket", null)
                        .WithMany("Properties")
                        .HasForeignKey("BucketId");

                    b.HasOne("Welbelio.Glow.Base.Entities.Machine", null)
                        .WithMany("Properties")
                        .HasForeignKey("MachineId");

                    b.Navigation("MachineAction");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Sensor", b =>
                {
                    b.HasOne("Welbelio.Glow.Base.Entities.MachineAction", "MachineAction")
                        .WithMany("Sensors")
                        .HasForeignKey("ActionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Base.Entities.Bucket", null)
                        .WithMany("Sensors")
                        .HasForeignKey("BucketId");

                    b.HasOne("Welbelio.Glow.Base.Entities.Machine", null)
                        .WithMany("Sensors")
                        .HasForeignKey("MachineId");

                    b.Navigation("MachineAction");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Bucket", b =>
                {
                    b.Navigation("Actuators");

                    b.Navigation("AppFSMMachines23");

                    b.Navigation("ConfigValues");

                    b.Navigation("Data");

                    b.Navigation("Properties");

                    b.Navigation("Sensors");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.Machine", b =>
                {
                    b.Navigation("ActionsActions23");

                    b.Navigation("Actuators");

                    b.Navigation("Data");

                    b.Navigation("Properties");

                    b.Navigation("Sensors");
                });

            modelBuilder.Entity("Welbelio.Glow.Base.Entities.MachineAction", b =>
                {
                    b.Navigation("ActionsProperties");

                    b.Navigation("Actuators");

                    b.Navigation("Data");

                    b.Navigation("Sensors");
                });
#pragma warning restore 612, 618
        }
    }
}
