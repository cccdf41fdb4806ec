using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    partial class DropAppDataSchema
    {
        /// <inheritdoc />
        private void BuildTargetModel_10_Designer(Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbAppVar", b =>
                {
                    b.Property<string>("vKey")
                        .HasColumnType("TEXT");

                    b.Property<string>("vGroup")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("vName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("vValue")
                        .HasColumnType("TEXT");

                    b.HasKey("vKey");

                    b.ToTable("dbAppVar");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbChallenges", b =>
                {
                    b.Property<string>("CHALLENGE")
                        .HasColumnType("TEXT");

                    b.Property<long>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ACCOUNT_ID")
                        .IsRequired()
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<int?>("ADMIN_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("RANK_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<long>("REQUEST_ID")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TIMESTAMP_EXPIRE")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<long>("TIMESTAMP_REQUEST")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("UBER_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<string>("UBER_URL")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.HasKey("ID");

                    b.HasAlternateKey("CHALLENGE");

                    b.HasIndex("UBER_ID", "RANK_ID");

                    b.ToTable("dbChallenges");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbCommunications", b =>
                {
                    b.Property<long>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CHALLENGE_ID")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("DATA_IN")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("DATA_OUT")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<long>("TIMESTAMP_RECEIVED")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TIMESTAMP_SENT")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TIMESTAMP_SERVICED")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UBER_ID")
                        .HasColumnType("INTEGER");

                    b.HasKey("ID");

                    b.HasIndex("UBER_ID");

                    b.ToTable("dbCommunications");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbConfigurations", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("RANK_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("TIP_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<string>("VALUE")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("VERSION")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.HasKey("ID");

                    b.HasIndex("TIP_ID");

                    b.ToTable("dbConfigurations");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbErrorLog", b =>
                {
                    b.Property<long>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ERROR_MESSAGE")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("SERIAL")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TIMESTAMP")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TIMESTAMP_EXPIRES")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UUID")
                        .HasColumnType("INTEGER");

                    b.HasKey("ID");

                    b.ToTable("dbErrorLog");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbEventLog", b =>
                {
                    b.Property<long>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("UBER_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EVENT_CODE")
                        .HasColumnType("INTEGER");

                    b.Property<string>("EVENT_SEVERITY")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("EVENT_TYPE")
                        .HasColumnType("INTEGER");

                    b.Property<string>("EVENT_MESSAGE")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<long>("TIMESTAMP")
                        .HasColumnType("INTEGER");

                    b.HasKey("ID");

                    b.ToTable("dbEventLog");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbJWT", b =>
                {
                    b.Property<long>("UUID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AccessTime")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreationTime")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ExpireTime")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Issuer")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxAge")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Subject")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.HasKey("UUID");

                    b.ToTable("dbJWT");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbObjectLogs", b =>
                {
                    b.Property<long>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("CULTURE")
                        .IsRequired()
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("CULTURE_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HIERARCHY_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("KEY_ID")
                        .HasColumnType("INTEGER");

                    b.Property<string>("KEY_NAME")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<int>("OBJECT_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OPERATION_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PARENT_ID")
                        .HasColumnType("INTEGER");

                    b.Property<string>("QUEUE")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<int>("QUEUE_ID")
                        .HasColumnType("INTEGER");

                    b.Property<long>("REQUEST_ID")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RESOURCE")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.Property<int>("RESOURCE_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RESOURCE_UBER_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("STATUS")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RESULT")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TIMESTAMP_EDIT")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TIMESTAMP_RECEIVED")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TIMESTAMP_REQUEST")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TIMESTAMP_RESPONSE")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TIP_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UBER_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("VERSION")
                        .HasColumnType("INTEGER");

                    b.HasKey("ID");

                    b.ToTable("dbObjectLogs");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbObjects", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ACTIVE")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ACTIVE_COMMIT")
                        .IsRequired()
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.Property<int>("CULTURE_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HIERARCHY_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("KEY_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OWNER_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PARENT_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QUEUE_ID")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RESOURCE")
                        .IsRequired()
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.Property<int?>("RESOURCE_UBER_ID")
                        .HasColumnType("INTEGER");

                    b.Property<string>("STATUS")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.Property<int>("RESPONSIBLE_ID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LATEST_VERSION")
                        .HasColumnType("INTEGER");

                    b.HasKey("ID");

                    b.ToTable("dbObjects");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbStates", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("FIBER_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("INSTANCE_ID")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("STATE")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("STATE_INIT")
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<int>("UBER_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.HasKey("ID");

                    b.HasIndex("FIBER_ID");

                    b.HasIndex("UBER_ID", "FIBER_ID");

                    b.ToTable("dbStates");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbTipRequests", b =>
                {
                    b.Property<long>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ADMIN_USERNAME")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("DOMAIN")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("EMAIL")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<int>("OPERATION")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<string>("PASSWORD")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<int>("RANK_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("STATUS")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("TIP_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<long>("TIMESTAMP")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<long>("UBER_ID")
                        .HasColumnType("INTEGER");

                    b.Property<string>("USERNAME")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.HasKey("ID");

                    b.ToTable("dbTipRequests");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbTips", b =>
                {
                    b.Property<int>("RANK_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("TIP_ID")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ACCOUNT_ID")
                        .IsRequired()
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<int?>("ADMIN_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<string>("DOMAIN")
                        .IsRequired()
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.Property<bool>("ERROR_LOG")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ERROR_MESSAGE")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("EVENT_LOG")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("OBJECT_LOGS")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("STATUS")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<long>("TIMESTAMP_EXPIRE")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<long>("TIMESTAMP_REQUEST")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("UBER_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<string>("UBER_URL")
                        .IsRequired()
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<int>("USER_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.HasKey("RANK_ID", "TIP_ID");

                    b.HasIndex("UBER_ID", "RANK_ID");

                    b.ToTable("dbTips");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbUsers", b =>
                {
                    b.Property<int>("TIP_ID")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FIRSTNAME")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("LASTNAME")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long>("LAST_ACCESS")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<long>("LAST_UPDATE")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<string>("NOTES")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("PASSWORD")
                        .IsRequired()
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.Property<int>("RANK_ID")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("STATUS")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<string>("USERNAME")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.HasKey("TIP_ID");

                    b.ToTable("dbUsers");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.dbUsersAssignments", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("Responsible")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserID")
                        .HasColumnType("INTEGER");

                    b.HasKey("ID");

                    b.HasIndex("Responsible");

                    b.HasIndex("UserID");

                    b.ToTable("dbUsersAssignments");
                });
#pragma warning restore 612, 618
        }
    }
}
