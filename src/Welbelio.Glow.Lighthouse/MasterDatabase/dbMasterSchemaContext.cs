using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse
{
    /// <summary>
    /// Main (master) schema: users, roles, quantum spaces, entities, certificates, configurations
    /// and the rest of the Lighthouse's own tables. A subclass supplies ProviderName, which
    /// selects the EF Core provider whenever no options were passed in (as the AppData, Logging
    /// and Metrics contexts do).
    /// </summary>
    public abstract class dbMasterSchemaContext : DbContext
    {
        /// <summary>
        /// The provider name this instance of dbContext will be used with (Sqlite, MySql, MSSQL,
        /// PostgreSQL), used when building this context on the fly.
        /// </summary>
        public abstract string ProviderName { get; }

        private string? ConnectionString { get; set; }

        public dbMasterSchemaContext() { }
        public dbMasterSchemaContext(DbContextOptions<dbMasterSchemaContext> options) : base(options) { }
        public dbMasterSchemaContext(string ConnectionString)
        {
            this.ConnectionString = ConnectionString!;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!optionsBuilder.IsConfigured)
            {
                if (ProviderName == "Sqlite")
                {
                    optionsBuilder.UseSqlite(ConnectionString ?? "Data Source=main.db");
                    return;
                }
                else if (ProviderName == "MySql")
                {
                    string ConnectionString = this.ConnectionString ?? "Server=localhost;Database=glow_main;Uid=root;Pwd=root;ServerVersion=8.0.0-mysql";
                    var ServerVersion = Helpers.GetMySqlServerVersion(ref ConnectionString);
                    optionsBuilder.UseMySql(ConnectionString, ServerVersion, o => o.TranslateParameterizedCollectionsToConstants());
                    return;
                }
                else if (ProviderName == "MSSQL")
                {
                    optionsBuilder.UseSqlServer(ConnectionString ?? "Server=localhost;Database=glow_main;Trusted_Connection=True;");
                    return;
                }
                else if (ProviderName == "PostgreSQL")
                {
                    optionsBuilder.UseNpgsql(ConnectionString ?? "User ID=root;Password=myPassword;Host=localhost;Port=5432;Database=glow_main;CommandTimeout=300;");
                }
            }
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            // Relations EF can't pair by convention (two references to one table); names and
            // delete rules as in the dbMaster migration model.
            modelBuilder.Entity<QuantumSpace>().HasOne(q => q.Owner).WithMany(u => u.QuantumSpacesOwner).HasForeignKey(q => q.OwnerId).OnDelete(DeleteBehavior.SetNull);
            modelBuilder.Entity<QuantumSpace>().HasOne(q => q.LockedByUser).WithMany().HasForeignKey(q => q.LockedByUserId).OnDelete(DeleteBehavior.SetNull);
            modelBuilder.Entity<QuantumSpace>().HasOne(q => q.Deployment).WithOne().HasForeignKey<QuantumSpace>(q => q.DeploymentId).OnDelete(DeleteBehavior.SetNull);
            modelBuilder.Entity<Deployment>().HasOne(d => d.Hologram).WithOne(h => h.Deployment).HasForeignKey<Deployment>(d => d.HologramId).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<Deployment>().HasOne(d => d.QuantumSpace).WithMany().HasForeignKey(d => d.QuantumSpaceId).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<QuantumSpaceChild>().HasOne(c => c.Child).WithMany(q => q.Parents).HasForeignKey(c => c.ChildId).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<QuantumSpaceChild>().HasOne(c => c.Parent).WithMany(q => q.Children).HasForeignKey(c => c.ParentId).OnDelete(DeleteBehavior.Cascade);
            // Delete rules of the dbMaster migration model (v23) that convention doesn't give
            modelBuilder.Entity<TimelineEvent>().HasOne(e => e.Hologram).WithMany(h => h.TimelineEntries).OnDelete(DeleteBehavior.SetNull);
            modelBuilder.Entity<TimelineEvent>().HasOne(e => e.QuantumSpace).WithMany(q => q.TimelineEntries).OnDelete(DeleteBehavior.SetNull);
            modelBuilder.Entity<TimelineEvent>().HasOne(e => e.User).WithMany(u => u.TimelineEvents).OnDelete(DeleteBehavior.SetNull);
            modelBuilder.Entity<Incident>().HasOne(i => i.QuantumSpace).WithMany(q => q.Incidents).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<Incident>().HasOne(i => i.User).WithMany(u => u.Incidents).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<User>().HasOne(u => u.Role).WithMany(r => r.Users).OnDelete(DeleteBehavior.SetNull);
            modelBuilder.Entity<QuantumSpaceDomain>().HasOne(d => d.Certificate).WithMany(c => c.QuantumSpaceDomains).OnDelete(DeleteBehavior.Restrict);
            // A space's jobs and slot reservation go with it (the slot becomes free again)
            modelBuilder.Entity<Job>().HasOne(j => j.QuantumSpace).WithMany(q => q.Jobs).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<SlotReservation>().HasOne(r => r.QuantumSpace).WithMany().HasForeignKey(r => r.QuantumSpaceId).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<User>().HasMany(u => u.AllowedQuantumSpaces).WithMany(q => q.AllowedUsers).UsingEntity("QuantumSpaceUser");
            modelBuilder.Entity<Entity>().HasMany(e => e.EntityGroups).WithMany(g => g.Entities).UsingEntity("EntityEntityGroup");
            modelBuilder.Entity<Entity>().HasMany(e => e.ServiceGroups).WithMany(g => g.Entities).UsingEntity("EntityServiceGroup");
            modelBuilder.Entity<EntityGroup>().HasMany(g => g.QuantumSpaces).WithMany(q => q.EntityGroups).UsingEntity("EntityGroupQuantumSpace");
        }

        public virtual DbSet<Configuration> Configurations { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<Role> Roles { get; set; }
        public virtual DbSet<UserAuthKey> UserAuthKeys { get; set; }
        public virtual DbSet<UserDevice> UserDevices { get; set; }
        public virtual DbSet<UserGenericData> UserGenericData { get; set; }
        public virtual DbSet<Audit_UserLogins> Audit_UserLogins { get; set; }
        public virtual DbSet<Certificate> Certificates { get; set; }
        public virtual DbSet<Entity> Entities { get; set; }
        public virtual DbSet<EntityGroup> EntityGroups { get; set; }
        public virtual DbSet<BlockedEntityAuthKey> BlockedEntityAuthKeys { get; set; }
        public virtual DbSet<QuantumSpace> QuantumSpaces { get; set; }
        public virtual DbSet<QuantumSpaceChild> QuantumSpaceChildren { get; set; }
        public virtual DbSet<QuantumSpaceDomain> QuantumSpaceDomains { get; set; }
        public virtual DbSet<QuantumSpaceRole> QuantumSpaceRoles { get; set; }
        public virtual DbSet<QuantumSpaceUserRole> QuantumSpaceUserRoles { get; set; }
        public virtual DbSet<QuantumSpaceUserSavedRayLog> QuantumSpaceUserSavedRayLogs { get; set; }
        public virtual DbSet<Deployment> Deployments { get; set; }
        public virtual DbSet<Hologram> Holograms { get; set; }
        public virtual DbSet<Service> Services { get; set; }
        public virtual DbSet<ServiceConfiguration> ServiceConfigurations { get; set; }
        public virtual DbSet<ServiceGroup> ServiceGroups { get; set; }
        public virtual DbSet<ServiceAuthKey> ServiceAuthKeys { get; set; }
        public virtual DbSet<SlotReservation> SlotReservations { get; set; }
        public virtual DbSet<TimelineEvent> TimelineEvents { get; set; }
        public virtual DbSet<Incident> Incidents { get; set; }
        public virtual DbSet<IncidentFilter> IncidentFilters { get; set; }
        public virtual DbSet<Alert> Alerts { get; set; }
        public virtual DbSet<IPFilter> IPFilters { get; set; }
        public virtual DbSet<Job> Jobs { get; set; }
        public virtual DbSet<AppFeatureFlag> AppFeatureFlags { get; set; }
    }
}
