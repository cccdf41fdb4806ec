/*
 * Moves the SQLite schema of the master context one step forward by adding two columns to the
 * Deployments table, and one step back by dropping them. Up and Down are the two directions the EF
 * Core migrator runs: it calls Up when applying this migration and Down when reverting past it, so
 * each must undo the other exactly. BuildTargetModel describes, by entity and column name, the
 * whole model as it stands once Up has run, including every table, key, index and relationship the
 * context maps. In that model Deployments carries the EnvironmentName and QuantumSpaceType
 * properties that Up creates, which keeps the description and the real schema in step.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbMaster.Sqlite
{
    /// <summary>
    /// Ties this migration to the SQLite master context, so the migrator picks it up only when that
    /// context type is migrating. The Migration attribute below supplies the id string the migrator
    /// sorts on to place this step among the others. The same id is written to the migrations
    /// history table once the step is applied.
    /// </summary>
    [DbContext(typeof(dbMasterSchemaContext_Sqlite))]
    [Migration("20210903085746_v23")]
    public class AddEnvironmentNameAndQuantumSpaceType : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Expects a Deployments table that has neither column yet. The migrator checks its history
        /// table and skips ids it has already applied, because running these ALTER statements a
        /// second time fails: SQLite rejects a duplicate column name.
        /// </summary>
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // EnvironmentName is nullable, so SQLite can append it with a plain ALTER TABLE ADD
            // COLUMN, and every existing deployment row reads NULL afterwards. SQLite does not
            // enforce the 512 length on TEXT. maxLength here only mirrors the model metadata, so
            // the database stores longer strings as given.
            migrationBuilder.AddColumn<string>(
                name: "EnvironmentName",
                table: "Deployments",
                type: "TEXT",
                maxLength: 512,
                nullable: true);

            // SQLite only adds a NOT NULL column if it carries a non-null default, so defaultValue
            // 0 is what lets this ALTER succeed. Without it the statement fails, even on an empty
            // table. For example, a table holding deployments 1, 2 and 3 reads back
            // QuantumSpaceType 0 on all three after Up.
            migrationBuilder.AddColumn<int>(
                name: "QuantumSpaceType",
                table: "Deployments",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }

        /// <summary>
        /// Removing both columns discards every stored environment name and type value. Running Up
        /// again afterwards brings EnvironmentName back as NULL and QuantumSpaceType back as 0 on
        /// every row, not the earlier values.
        /// </summary>
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // SQLite's ALTER TABLE has long lacked DROP COLUMN, so the EF Core SQLite provider
            // performs DropColumn by rebuilding the table. It creates a new Deployments table
            // without the column, copies the rows across and swaps the new table in. The two drops
            // are independent of each other, so their order does not matter.
            migrationBuilder.DropColumn(
                name: "EnvironmentName",
                table: "Deployments");

            // The column's default of 0 goes with the column, so once Down completes nothing from
            // this migration is left on Deployments.
            migrationBuilder.DropColumn(
                name: "QuantumSpaceType",
                table: "Deployments");
        }

        /// <summary>
        /// Describes the complete model after Up using string entity names rather than CLR types,
        /// so the description does not change when entity classes change. EF Core reads it through
        /// the migration's TargetModel property. It has to agree with the Deployments columns that
        /// Up and Down touch.
        /// </summary>
        protected override void BuildTargetModel(Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "5.0.9");

            // A shared-type join entity for the many-to-many link between Entity and EntityGroup.
            // It has no CLR class of its own and holds only the two foreign key columns; its
            // relationships are declared further down.
            modelBuilder.Entity("EntityEntityGroup", b =>
                {
                    // EntitiesId is TEXT because Entity's own key is a string, while
                    // EntityGroupsId is INTEGER to match the long key of EntityGroup. Each join
                    // column must have the same type as the key it refers to.
                    b.Property<string>("EntitiesId")
                        .HasColumnType("TEXT");

                    b.Property<long>("EntityGroupsId")
                        .HasColumnType("INTEGER");

                    // The composite key makes each entity–group pair unique, so linking the same
                    // entity to the same group twice is rejected. Because EntitiesId leads the
                    // key, the key also serves lookups by entity.
                    b.HasKey("EntitiesId", "EntityGroupsId");

                    // The key's index starts with EntitiesId, so it cannot serve a lookup by group
                    // alone. This separate index on EntityGroupsId covers queries and cascade
                    // deletes that start from a group.
                    b.HasIndex("EntityGroupsId");

                    b.ToTable("EntityEntityGroup");
                });

            // Same join pattern, linking EntityGroup and QuantumSpace. Both columns are INTEGER
            // here because both principals use long ids.
            modelBuilder.Entity("EntityGroupQuantumSpace", b =>
                {
                    b.Property<long>("EntityGroupsId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("QuantumSpacesId")
                        .HasColumnType("INTEGER");

                    b.HasKey("EntityGroupsId", "QuantumSpacesId");

                    // As with the other joins, the second key column gets its own index for
                    // lookups that start from a QuantumSpace.
                    b.HasIndex("QuantumSpacesId");

                    b.ToTable("EntityGroupQuantumSpace");
                });

            // Join between Entity and ServiceGroup, with a TEXT column for the string entity key
            // and an INTEGER column for the group key.
            modelBuilder.Entity("EntityServiceGroup", b =>
                {
                    b.Property<string>("EntitiesId")
                        .HasColumnType("TEXT");

                    b.Property<long>("ServiceGroupsId")
                        .HasColumnType("INTEGER");

                    b.HasKey("EntitiesId", "ServiceGroupsId");

                    b.HasIndex("ServiceGroupsId");

                    b.ToTable("EntityServiceGroup");
                });

            // Login audit rows, one per recorded sign-in. Id is an INTEGER primary key that SQLite
            // assigns on insert when no value is given.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Audit_UserLogins", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Int-typed columns such as AuthMethod and DeviceType store the raw number.
                    // Changing what a number means in code changes the meaning of rows already
                    // stored.
                    b.Property<int>("AuthMethod")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DeviceDescription")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("DeviceName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("DevicePlatform")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<int>("DeviceType")
                        .HasMaxLength(512)
                        .HasColumnType("INTEGER");

                    b.Property<string>("IP")
                        .HasMaxLength(64)
                        .HasColumnType("TEXT");

                    // DateTime columns are TEXT in SQLite. The EF Core provider writes them in a
                    // fixed year-first format, which is what lets the Timestamp index below order
                    // rows by time.
                    b.Property<System.DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.Property<long>("UserId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Two separate, non-unique indexes: one for range scans by time, one for
                    // fetching a single user's logins. One user logs in many times, so neither
                    // index could be unique.
                    b.HasIndex("Timestamp");

                    b.HasIndex("UserId");

                    b.ToTable("Audit_UserLogins");
                });

            // Certificates table. Fingerprint and Name are the only required strings; every other
            // text or blob column may be NULL.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Certificate", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("AddedBy")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<int>("CertificateType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Comment")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    // DeploymentVersion is a uint. SQLite's 64-bit signed INTEGER holds its whole
                    // range, up to 4294967295, without loss.
                    b.Property<uint>("DeploymentVersion")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("Domains")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    // The model caps FileData at 16384 bytes. As with the TEXT lengths, SQLite
                    // does not enforce this cap on a BLOB.
                    b.Property<byte[]>("FileData")
                        .HasMaxLength(16384)
                        .HasColumnType("BLOB");

                    b.Property<string>("Fingerprint")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    // bool properties such as IsLetsEncrypt are stored as INTEGER 0 or 1.
                    b.Property<bool>("IsLetsEncrypt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("IssuerName")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime>("LastUpdate")
                        .HasColumnType("TEXT");

                    b.Property<int>("LetsEncrypt_KeyAlgorithm")
                        .HasColumnType("INTEGER");

                    b.Property<string>("LetsEncrypt_RegisteredEmail")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("ModifiedBy")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime>("NotAfter")
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime>("NotBefore")
                        .HasColumnType("TEXT");

                    b.Property<string>("Password")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("SerialNumber")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("SignatureAlgorithm")
                        .HasMaxLength(128)
                        .HasColumnType("TEXT");

                    b.Property<string>("SubjectName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    // No unique index is declared on Fingerprint or Name, so the schema allows two
                    // certificates with equal values in either column.
                    b.HasKey("Id");

                    b.ToTable("Certificates");
                });

            // Key/value settings whose primary key is the Key string itself. There is no value
            // generation, so every insert must supply the key, and a repeated key violates the
            // primary key.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Configuration", b =>
                {
                    b.Property<string>("Key")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("Value")
                        .HasMaxLength(8192)
                        .HasColumnType("TEXT");

                    b.HasKey("Key");

                    b.ToTable("Configurations");
                });

            // Deployments as they look after Up. EnvironmentName and QuantumSpaceType below are
            // the two columns this migration adds, with the same 512 length and INTEGER type as
            // the ALTER statements above.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Deployment", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("EnvironmentName")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<long>("HologramId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    // The model gives QuantumSpaceType no default. The 0 default exists only in
                    // the DDL that Up runs, so that rows already present get a value.
                    b.Property<int>("QuantumSpaceType")
                        .HasColumnType("INTEGER");

                    b.Property<System.DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // This unique index backs the one-to-one link to Hologram declared further
                    // down: a hologram can be referenced by at most one deployment.
                    b.HasIndex("HologramId")
                        .IsUnique();

                    // Not unique, since one QuantumSpace can have many deployments.
                    b.HasIndex("QuantumSpaceId");

                    b.ToTable("Deployments");
                });

            // A string primary key capped at 256 characters, with no value generation, so callers
            // supply the id. Type is the only other required column.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Entity", b =>
                {
                    b.Property<string>("Id")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("DataPath")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEphemeral")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MachineName")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("Other")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("UserName")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Entities");
                });

            // NameLower is a separate required column next to Name. No index is declared on either
            // one, so lookups by name scan the table.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.EntityGroup", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameLower")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("EntityGroups");
                });

            // Each hologram belongs to one QuantumSpace through QuantumSpaceId, which is indexed
            // for per-space lookups. AppSettings has no length limit in the model.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Hologram", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("AppSettings")
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime>("CompileTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("CompilerVersion")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("Config_Key")
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<string>("Description")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("Git_Branch")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("Git_CommitId")
                        .HasMaxLength(64)
                        .HasColumnType("TEXT");

                    b.Property<long>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    // SDK_Compatibility_Version is a uint stored in INTEGER, like
                    // DeploymentVersion on certificates.
                    b.Property<uint>("SDK_Compatibility_Version")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("QuantumSpaceId");

                    b.ToTable("Holograms");
                });

            // QuantumSpaceId, TargetDeploymentId and UserId are nullable, so an incident may be
            // tied to no space or no user. Only QuantumSpaceId and UserId get relationships
            // further down; TargetDeploymentId is a plain column with no foreign key.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Incident", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Data")
                        .HasMaxLength(16384)
                        .HasColumnType("TEXT");

                    b.Property<string>("DataType")
                        .HasMaxLength(128)
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    // HashCode is indexed but not unique, so many incidents may share one value.
                    // The index only speeds up lookups by that value.
                    b.Property<long>("HashCode")
                        .HasColumnType("INTEGER");

                    b.Property<int>("IncidentType")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsRead")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    // ReadTimestamp is a non-nullable DateTime, so every row holds some timestamp
                    // here whether or not IsRead is set.
                    b.Property<System.DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("ReportedByEntityId")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("ReportedByEntityType")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("TargetAction")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long?>("TargetDeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TargetModule")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("TargetPhotonId")
                        .HasMaxLength(16)
                        .HasColumnType("TEXT");

                    b.Property<string>("TargetRayId")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<string>("TargetService")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<long?>("UserId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("HashCode");

                    b.HasIndex("QuantumSpaceId");

                    b.HasIndex("UserId");

                    b.ToTable("Incidents");
                });

            // The table most others point at. DeploymentId is nullable and, through a unique
            // index, forms a one-to-one link to Deployment. Deployment's own QuantumSpaceId points
            // back in the other direction, so the two tables reference each other.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.QuantumSpace", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("EnvironmentName")
                        .HasColumnType("TEXT");

                    b.Property<long>("Flags")
                        .HasColumnType("INTEGER");

                    // With ValueGeneratedOnAdd and the SQL default 1, EF Core leaves this column
                    // out of an INSERT when the property still holds the CLR default false, and
                    // the database then fills in 1. A new row inserted with IsEnabled false
                    // therefore comes back enabled.
                    b.Property<bool>("IsEnabled")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValueSql("1");

                    b.Property<bool>("IsInMaintenance")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsVirtual")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LockedByUserId")
                        .HasColumnType("INTEGER");

                    // Logging settings come as parallel column groups: enrichment level and log
                    // level as int, logging flags as uint, with one column per suffix in each
                    // group. Adding another suffix means adding a column to every group.
                    b.Property<int>("LogEnrichmentLevel_Firefly")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LogEnrichmentLevel_Kaleidoscope")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LogEnrichmentLevel_Lighthouse")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LogEnrichmentLevel_Prism")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LogLevel_Firefly")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LogLevel_Kaleidoscope")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LogLevel_Lighthouse")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LogLevel_Prism")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("LoggingFlags_Firefly")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("LoggingFlags_Kaleidoscope")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("LoggingFlags_Lighthouse")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("LoggingFlags_Prism")
                        .HasColumnType("INTEGER");

                    // Name is required. NameProper next to it is optional, and no index is
                    // declared on it.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameProper")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<long?>("OwnerId")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("RSA_PrivateKey")
                        .HasMaxLength(4096)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("RSA_PublicKey")
                        .HasMaxLength(1024)
                        .HasColumnType("BLOB");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<string>("XFrameOptions")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Unique even though DeploymentId is nullable. SQLite treats NULLs as distinct
                    // in a unique index, so any number of spaces can have no deployment, while
                    // each non-null id appears at most once.
                    b.HasIndex("DeploymentId")
                        .IsUnique();

                    b.HasIndex("LockedByUserId");

                    // No two spaces may share a Name. SQLite compares TEXT with its default BINARY
                    // collation, so names that differ only in letter case count as different.
                    b.HasIndex("Name")
                        .IsUnique();

                    b.HasIndex("OwnerId");

                    b.ToTable("QuantumSpaces");
                });

            // An explicit link entity for the parent–child relation between QuantumSpaces, storing
            // an Order value on each link. It has its own Id key and no unique index on (ParentId,
            // ChildId), so the schema does not stop the same pair being stored twice or a space
            // being linked to itself.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.QuantumSpaceChild", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("ChildId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ParentId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("ChildId");

                    b.HasIndex("ParentId");

                    b.ToTable("QuantumSpaceChildren");
                });

            // Domain is required and indexed but not unique, so the schema allows the same domain
            // on several rows. CertificateId is optional.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.QuantumSpaceDomain", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CertificateId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DefaultService")
                        .HasColumnType("TEXT");

                    b.Property<string>("Domain")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsReservation")
                        .HasColumnType("INTEGER");

                    b.Property<long>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("StrictTransportSecurity")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("CertificateId");

                    b.HasIndex("Domain");

                    b.HasIndex("QuantumSpaceId");

                    b.ToTable("QuantumSpaceDomains");
                });

            // Privileges is a long stored as INTEGER. The Name index is not unique, so it speeds
            // up lookups by name without preventing duplicates.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Role", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsSystemRole")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long>("Privileges")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("Name");

                    b.ToTable("Roles");
                });

            // Each service belongs to one Hologram, indexed through HologramId. AssemblyFileName
            // and Name are optional.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Service", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("AppSettings")
                        .HasColumnType("TEXT");

                    b.Property<string>("AssemblyFileName")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<bool>("HasDefaultModule")
                        .HasColumnType("INTEGER");

                    b.Property<long>("HologramId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<int>("ServiceHost")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("HologramId");

                    b.ToTable("Services");
                });

            // Value may hold up to 65536 characters in the model, the largest text limit in this
            // schema. Key is neither indexed nor unique per service.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.ServiceConfiguration", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("ServiceId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasMaxLength(65536)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ServiceId");

                    b.ToTable("ServiceConfigurations");
                });

            // ServiceGroup mirrors EntityGroup's Name, NameLower and Description columns but also
            // belongs to a QuantumSpace. Its Name index is not unique.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.ServiceGroup", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<string>("NameLower")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("Name");

                    b.HasIndex("QuantumSpaceId");

                    b.ToTable("ServiceGroups");
                });

            // Five single-column indexes support filtering by hologram, space, time, type and
            // user. DeploymentId has no index and no relationship further down.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.TimelineEvent", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ActionContext")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<string>("Context")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.Property<long?>("DeploymentId")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("HologramId")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Message")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("QuantumSpaceId")
                        .HasColumnType("INTEGER");

                    b.Property<System.DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("UserId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Values")
                        .HasMaxLength(4096)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("HologramId");

                    b.HasIndex("QuantumSpaceId");

                    b.HasIndex("Timestamp");

                    b.HasIndex("Type");

                    b.HasIndex("UserId");

                    b.ToTable("TimelineEvents");
                });

            // Users table. Id is assigned by SQLite on insert, and RoleId links each user to a
            // Role.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.User", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // The property is AllowedIp but the column is AllowedIP. HasColumnName keeps
                    // the two apart, so raw SQL must use the column spelling.
                    b.Property<string>("AllowedIp")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT")
                        .HasColumnName("AllowedIP");

                    // The cap of 1048576 bytes is 1024 × 1024, one mebibyte, and exists only in
                    // the model; SQLite does not enforce it.
                    b.Property<byte[]>("Avatar")
                        .HasMaxLength(1048576)
                        .HasColumnType("BLOB");

                    b.Property<System.DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("Email")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    // LastLoginAuditId is a non-nullable long with no relationship to
                    // Audit_UserLogins, so the database does not check that the row it names
                    // exists.
                    b.Property<long>("LastLoginAuditId")
                        .HasColumnType("INTEGER");

                    b.Property<System.DateTime>("LastOnlinePingTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime>("LastUpdateTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("PasswordHash")
                        .HasMaxLength(256)
                        .HasColumnType("TEXT");

                    b.Property<long>("RoleId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Username")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("RoleId");

                    // Unique, so inserting a second user with an identical Username fails.
                    b.HasIndex("Username")
                        .IsUnique();

                    b.ToTable("Users");
                });

            // Fingerprint and PublicKey are both required. Each key belongs to one user through
            // the indexed UserId.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.UserAuthKey", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Comment")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("Fingerprint")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<string>("PublicKey")
                        .IsRequired()
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<long>("UserId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.ToTable("UserAuthKeys");
                });

            // Each device belongs to one user. NotificationFilter_Incidents_MinLevel is an int and
            // NotificationsEnabled a ulong, both held in INTEGER columns.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.UserDevice", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Comment")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("FirebaseRegistrationToken")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<int>("NotificationFilter_Incidents_MinLevel")
                        .HasColumnType("INTEGER");

                    b.Property<ulong>("NotificationsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UserId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.ToTable("UserDevices");
                });

            // Join for the many-to-many link between QuantumSpace and User, named after its
            // AllowedQuantumSpaces and AllowedUsers sides. Like the other joins, it has a
            // composite key plus an index on the second column.
            modelBuilder.Entity("QuantumSpaceUser", b =>
                {
                    b.Property<long>("AllowedQuantumSpacesId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AllowedUsersId")
                        .HasColumnType("INTEGER");

                    b.HasKey("AllowedQuantumSpacesId", "AllowedUsersId");

                    b.HasIndex("AllowedUsersId");

                    b.ToTable("QuantumSpaceUser");
                });

            // Relationships are declared in a second pass, after every entity type and its key has
            // been described, so each HasOne can name its principal by string. A null navigation
            // name means the join row has no navigation back to the principal. Cascade removes
            // join rows when either side is deleted.
            modelBuilder.Entity("EntityEntityGroup", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.Entity", null)
                        .WithMany()
                        .HasForeignKey("EntitiesId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.EntityGroup", null)
                        .WithMany()
                        .HasForeignKey("EntityGroupsId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Deleting an EntityGroup or a QuantumSpace removes only the join rows that link them,
            // not the other side.
            modelBuilder.Entity("EntityGroupQuantumSpace", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.EntityGroup", null)
                        .WithMany()
                        .HasForeignKey("EntityGroupsId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.QuantumSpace", null)
                        .WithMany()
                        .HasForeignKey("QuantumSpacesId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Same cascade rule for links between entities and service groups.
            modelBuilder.Entity("EntityServiceGroup", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.Entity", null)
                        .WithMany()
                        .HasForeignKey("EntitiesId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.ServiceGroup", null)
                        .WithMany()
                        .HasForeignKey("ServiceGroupsId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Deleting a user deletes that user's login audit rows.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Audit_UserLogins", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.User", "User")
                        .WithMany("Audit_UserLogins")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("User");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Deployment", b =>
                {
                    // HasForeignKey names the Deployment entity explicitly because in a one-to-one
                    // link EF Core cannot otherwise tell which side holds the key. Here
                    // Deployment.HologramId holds it, matching the unique index declared earlier.
                    b.HasOne("Welbelio.Glow.Lighthouse.Hologram", "Hologram")
                        .WithOne()
                        .HasForeignKey("Welbelio.Glow.Lighthouse.Deployment", "HologramId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a QuantumSpace deletes every deployment that points at it, and
                    // deleting a Hologram does the same through the link above.
                    b.HasOne("Welbelio.Glow.Lighthouse.QuantumSpace", "QuantumSpace")
                        .WithMany()
                        .HasForeignKey("QuantumSpaceId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Hologram");

                    b.Navigation("QuantumSpace");
                });

            // Cascade chain example: deleting a space that owns one hologram with two services
            // deletes the hologram. That in turn deletes both services with their
            // ServiceConfigurations, and any deployment that refers to the hologram or the space.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Hologram", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.QuantumSpace", "QuantumSpace")
                        .WithMany("Holograms")
                        .HasForeignKey("QuantumSpaceId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("QuantumSpace");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Incident", b =>
                {
                    // Without IsRequired both links are optional, so incidents with a NULL
                    // QuantumSpaceId or UserId are allowed. Deleting a space or user still deletes
                    // the incidents that do point at it.
                    b.HasOne("Welbelio.Glow.Lighthouse.QuantumSpace", "QuantumSpace")
                        .WithMany("Incidents")
                        .HasForeignKey("QuantumSpaceId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("Welbelio.Glow.Lighthouse.User", "User")
                        .WithMany("Incidents")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.Navigation("QuantumSpace");

                    b.Navigation("User");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.QuantumSpace", b =>
                {
                    // Deleting the deployment a space points at sets DeploymentId to NULL rather
                    // than deleting the space. The same SetNull applies to LockedByUserId and
                    // OwnerId when a user is deleted. The two links to User are told apart by
                    // their navigation names.
                    b.HasOne("Welbelio.Glow.Lighthouse.Deployment", "Deployment")
                        .WithOne()
                        .HasForeignKey("Welbelio.Glow.Lighthouse.QuantumSpace", "DeploymentId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.SetNull);

                    b.HasOne("Welbelio.Glow.Lighthouse.User", "LockedByUser")
                        .WithMany("QuantumSpacesLockedByUser")
                        .HasForeignKey("LockedByUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.SetNull);

                    b.HasOne("Welbelio.Glow.Lighthouse.User", "Owner")
                        .WithMany("QuantumSpacesOwner")
                        .HasForeignKey("OwnerId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.SetNull);

                    b.Navigation("Deployment");

                    b.Navigation("LockedByUser");

                    b.Navigation("Owner");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.QuantumSpaceChild", b =>
                {
                    // Both links cascade, so deleting a space removes every link row in which it
                    // is either the parent or the child.
                    b.HasOne("Welbelio.Glow.Lighthouse.QuantumSpace", "Child")
                        .WithMany("Parents")
                        .HasForeignKey("ChildId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.QuantumSpace", "Parent")
                        .WithMany("Children")
                        .HasForeignKey("ParentId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Child");

                    b.Navigation("Parent");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.QuantumSpaceDomain", b =>
                {
                    // Restrict blocks deleting a certificate while any domain row still refers to
                    // it; that domain must be cleared or removed first. Deleting the space, by
                    // contrast, deletes its domains.
                    b.HasOne("Welbelio.Glow.Lighthouse.Certificate", "Certificate")
                        .WithMany("QuantumSpaceDomains")
                        .HasForeignKey("CertificateId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    b.HasOne("Welbelio.Glow.Lighthouse.QuantumSpace", "QuantumSpace")
                        .WithMany("QuantumSpaceDomains")
                        .HasForeignKey("QuantumSpaceId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Certificate");

                    b.Navigation("QuantumSpace");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Service", b =>
                {
                    // Deleting a hologram deletes its services, and through the next block their
                    // configuration rows too.
                    b.HasOne("Welbelio.Glow.Lighthouse.Hologram", "Hologram")
                        .WithMany("Services")
                        .HasForeignKey("HologramId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Hologram");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.ServiceConfiguration", b =>
                {
                    // Configuration rows have no life of their own: they go when their service is
                    // deleted.
                    b.HasOne("Welbelio.Glow.Lighthouse.Service", "Service")
                        .WithMany("ServiceConfigurations")
                        .HasForeignKey("ServiceId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Service");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.ServiceGroup", b =>
                {
                    // Deleting a space deletes its service groups, which in turn removes their
                    // EntityServiceGroup join rows.
                    b.HasOne("Welbelio.Glow.Lighthouse.QuantumSpace", "QuantumSpace")
                        .WithMany("ServiceGroups")
                        .HasForeignKey("QuantumSpaceId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("QuantumSpace");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.TimelineEvent", b =>
                {
                    // All three links use SetNull, so timeline events outlive the hologram, space
                    // or user they refer to, with the matching id set to NULL.
                    b.HasOne("Welbelio.Glow.Lighthouse.Hologram", "Hologram")
                        .WithMany("TimelineEntries")
                        .HasForeignKey("HologramId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.SetNull);

                    b.HasOne("Welbelio.Glow.Lighthouse.QuantumSpace", "QuantumSpace")
                        .WithMany("TimelineEntries")
                        .HasForeignKey("QuantumSpaceId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.SetNull);

                    b.HasOne("Welbelio.Glow.Lighthouse.User", "User")
                        .WithMany("TimelineEvents")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.SetNull);

                    b.Navigation("Hologram");

                    b.Navigation("QuantumSpace");

                    b.Navigation("User");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.User", b =>
                {
                    // Each user refers to one Role through RoleId, and the Role side exposes its
                    // users as Users.
                    b.HasOne("Welbelio.Glow.Lighthouse.Role", "Role")
                        .WithMany("Users")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.SetNull)
                        .IsRequired();

                    b.Navigation("Role");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.UserAuthKey", b =>
                {
                    // Deleting a user deletes that user's authentication keys.
                    b.HasOne("Welbelio.Glow.Lighthouse.User", "User")
                        .WithMany("UserAuthKeys")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("User");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.UserDevice", b =>
                {
                    // Deleting a user deletes that user's registered devices.
                    b.HasOne("Welbelio.Glow.Lighthouse.User", "User")
                        .WithMany("UserDevices")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("User");
                });

            modelBuilder.Entity("QuantumSpaceUser", b =>
                {
                    // Deleting either a space or a user removes only the access rows that link
                    // them.
                    b.HasOne("Welbelio.Glow.Lighthouse.QuantumSpace", null)
                        .WithMany()
                        .HasForeignKey("AllowedQuantumSpacesId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welbelio.Glow.Lighthouse.User", null)
                        .WithMany()
                        .HasForeignKey("AllowedUsersId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // These last blocks only declare the collection navigations on the principal side, the
            // names the WithMany calls above refer to, so each relationship is known from both
            // ends.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Certificate", b =>
                {
                    b.Navigation("QuantumSpaceDomains");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Hologram", b =>
                {
                    b.Navigation("Services");

                    b.Navigation("TimelineEntries");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.QuantumSpace", b =>
                {
                    // Children and Parents are the two ends of the QuantumSpaceChild links: rows
                    // where this space is the parent and rows where it is the child.
                    b.Navigation("Children");

                    b.Navigation("Holograms");

                    b.Navigation("Incidents");

                    b.Navigation("Parents");

                    b.Navigation("QuantumSpaceDomains");

                    b.Navigation("ServiceGroups");

                    b.Navigation("TimelineEntries");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Role", b =>
                {
                    b.Navigation("Users");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Service", b =>
                {
                    b.Navigation("ServiceConfigurations");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.User", b =>
                {
                    // One collection for each relationship to User declared above.
                    // QuantumSpacesLockedByUser and QuantumSpacesOwner keep the two separate links
                    // from QuantumSpace apart.
                    b.Navigation("Audit_UserLogins");

                    b.Navigation("Incidents");

                    b.Navigation("QuantumSpacesLockedByUser");

                    b.Navigation("QuantumSpacesOwner");

                    b.Navigation("TimelineEvents");

                    b.Navigation("UserAuthKeys");

                    b.Navigation("UserDevices");
                });
#pragma warning restore 612, 618
        }
    }
}
