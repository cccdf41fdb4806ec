/*
 * Defines the shared Entity Framework Core model for the metrics database, leaving the concrete
 * subclass to choose the database provider through ProviderName. When no options were supplied
 * from outside, OnConfiguring maps that name to SQLite, MySQL, SQL Server or PostgreSQL. It uses
 * the connection string given to the string constructor, falling back to a built-in local default
 * when none was given. OnModelCreating gives every metric entry table the same key and lookup
 * index, and adds prefix-limited indexes on the metadata table. It then attaches UTC converters to
 * every DateTime property of every keyed entity type.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Infrastructure;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using System.Data.Common;

namespace Welbelio.Glow.Lighthouse.MetricsDatabase
{
    public abstract class dbMetricsSchemaContext : DbContext
    {
        /// <summary>
        /// The provider name this instance of dbContext will be used with (MySQL, MSSQL, etc.)
        /// This value is used when building this context on-the-fly (with options builder) to
        /// determine the type of DB provider to use.
        /// </summary>
        public abstract string ProviderName { get; }

        /// <summary>
        /// Set only by the string constructor and null for the other constructors; a null passed to
        /// the string constructor is stored as null too, so OnConfiguring then uses its fallback.
        /// </summary>
        private string? ConnectionString { get; set; }

        public dbMetricsSchemaContext() { }
        /// <summary>
        /// Options passed here usually already carry a provider, in which case IsConfigured is true
        /// and OnConfiguring skips its own provider choice.
        /// </summary>
        public dbMetricsSchemaContext(DbContextOptions<dbMetricsSchemaContext> options) : base(options) { }
        public dbMetricsSchemaContext(string ConnectionString)
        {
            this.ConnectionString = ConnectionString!;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!optionsBuilder.IsConfigured)
            {
                // ProviderName is compared case-sensitively against exact strings; a name matching
                // none of the four leaves the builder without a provider.
                if (ProviderName == "Sqlite")
                {
                    optionsBuilder.UseSqlite(ConnectionString ?? "Data Source=mydb.db");
                    return;
                }
                else if (ProviderName == "MySql")
                {
                    string ConnectionString = this.ConnectionString ?? "Server=localhost;Database=mydb;Uid=root;Pwd=root;ServerVersion=8.0.0-mysql";
                    // The connection string is passed by ref, so GetMySqlServerVersion may change
                    // it before UseMySql receives it along with the returned server version.
                    var ServerVersion = Helpers.GetMySqlServerVersion(ref ConnectionString);
                    // TranslateParameterizedCollectionsToConstants makes queries that filter on an
                    // in-memory collection inline its values as SQL constants instead of sending
                    // them as one parameter.
                    optionsBuilder.UseMySql(ConnectionString, ServerVersion, o => o.TranslateParameterizedCollectionsToConstants());
                    return;
                }
                else if (ProviderName == "MSSQL")
                {
                    optionsBuilder.UseSqlServer(ConnectionString ?? "Server=localhost;Database=mydb;Trusted_Connection=True;");
                    return;
                }
                else if (ProviderName == "PostgreSQL")
                {
                    optionsBuilder.UseNpgsql(ConnectionString ?? "User ID=root;Password=myPassword;Host=localhost;Port=5432;Database=mydb;CommandTimeout=300;");
                }
            }
        }


        // MetricsDb

        public virtual DbSet<MetricMetadata> MetricMetadata { get; set; }

        /// <summary>
        /// The nine entry sets get the same key and index in OnModelCreating; only Entries_QESMEp
        /// gets an extra index.
        /// </summary>
        public virtual DbSet<MetricEntry_E> Entries_E { get; set; }
        public virtual DbSet<MetricEntry_Q> Entries_Q { get; set; }
        public virtual DbSet<MetricEntry_QE> Entries_QE { get; set; }
        public virtual DbSet<MetricEntry_QS> Entries_QS { get; set; }
        public virtual DbSet<MetricEntry_QES> Entries_QES { get; set; }
        public virtual DbSet<MetricEntry_QSM> Entries_QSM { get; set; }
        public virtual DbSet<MetricEntry_QESM> Entries_QESM { get; set; }
        public virtual DbSet<MetricEntry_QSMEp> Entries_QSMEp { get; set; }
        public virtual DbSet<MetricEntry_QESMEp> Entries_QESMEp { get; set; }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<MetricEntry_E>(entity =>
            {
                // The key leads with Timestamp, while the index leads with MetadataId and sorts
                // Timestamp descending, so rows for one MetadataId are ordered newest first in
                // that index; e.g. for MetadataId 7 with timestamps t1 < t2, the index lists t2
                // before t1.
                entity.HasKey(e => new { e.Timestamp, e.MetadataId });

                entity.HasIndex(e => new { e.MetadataId, e.Timestamp })
                      .IsDescending(false, true);
            });

            modelBuilder.Entity<MetricEntry_Q>(entity =>
            {
                entity.HasKey(e => new { e.Timestamp, e.MetadataId });

                entity.HasIndex(e => new { e.MetadataId, e.Timestamp })
                      .IsDescending(false, true);
            });

            modelBuilder.Entity<MetricEntry_QE>(entity =>
            {
                entity.HasKey(e => new { e.Timestamp, e.MetadataId });

                entity.HasIndex(e => new { e.MetadataId, e.Timestamp })
                      .IsDescending(false, true);
            });

            modelBuilder.Entity<MetricEntry_QS>(entity =>
            {
                entity.HasKey(e => new { e.Timestamp, e.MetadataId });

                entity.HasIndex(e => new { e.MetadataId, e.Timestamp })
                      .IsDescending(false, true);
            });

            modelBuilder.Entity<MetricEntry_QES>(entity =>
            {
                entity.HasKey(e => new { e.Timestamp, e.MetadataId });

                entity.HasIndex(e => new { e.MetadataId, e.Timestamp })
                      .IsDescending(false, true);
            });

            modelBuilder.Entity<MetricEntry_QSM>(entity =>
            {
                entity.HasKey(e => new { e.Timestamp, e.MetadataId });

                entity.HasIndex(e => new { e.MetadataId, e.Timestamp })
                      .IsDescending(false, true);
            });

            modelBuilder.Entity<MetricEntry_QESM>(entity =>
            {
                entity.HasKey(e => new { e.Timestamp, e.MetadataId });

                entity.HasIndex(e => new { e.MetadataId, e.Timestamp })
                      .IsDescending(false, true);
            });

            modelBuilder.Entity<MetricEntry_QSMEp>(entity =>
            {
                entity.HasKey(e => new { e.Timestamp, e.MetadataId });

                entity.HasIndex(e => new { e.MetadataId, e.Timestamp })
                      .IsDescending(false, true);
            });

            modelBuilder.Entity<MetricEntry_QESMEp>(entity =>
            {
                entity.HasKey(e => new { e.Timestamp, e.MetadataId });

                entity.HasIndex(e => new { e.MetadataId, e.Timestamp })
                    .IsDescending(false, true);

                // This extra index lets the table be read by MetadataGroupId_Q with the newest
                // Timestamp first, as well as by MetadataId.
                entity.HasIndex(e => new { e.MetadataGroupId_Q, e.Timestamp })
                    .IsDescending(false, true);
            });

            modelBuilder.Entity<MetricMetadata>(entity =>
            {
                entity.HasIndex(e => new { e.QuantumSpaceId });
                // HasPrefixLength is a MySQL index option that limits how many leading characters
                // of a string column are indexed: 256 here. In the composite indexes below, 0
                // means the whole column, so QuantumSpaceId is indexed fully and each string
                // column by its first 128 characters.
                entity.HasIndex(e => new { e.EntityId }).HasPrefixLength(256);
                entity.HasIndex(e => new { e.ServiceName }).HasPrefixLength(256);

                // entity-wide queries
                entity.HasIndex(e => new { e.QuantumSpaceId, e.EntityId }).HasPrefixLength(0, 128);

                // service-wide queries
                entity.HasIndex(e => new { e.QuantumSpaceId, e.ServiceName }).HasPrefixLength(0, 128);

                // endpoint-wide (all instances) queries 
                entity.HasIndex(e => new { e.QuantumSpaceId, e.EntityId, e.ServiceName, e.ModuleName, e.EndpointName }).HasPrefixLength(0, 128, 128, 128, 128);

                // endpoint-wide (multi-instances) queries 
                entity.HasIndex(e => new { e.QuantumSpaceId, e.ServiceName, e.ModuleName, e.EndpointName }).HasPrefixLength(0, 128, 128, 128);
            });

            // On write a value is converted with ToUniversalTime; on read it is tagged as Utc
            // without shifting. For example, a Local 14:00 at UTC+2 is stored as 12:00 and read
            // back as 12:00 Utc, while an Unspecified value is treated as local by
            // ToUniversalTime.
            var dateTimeConverter = new ValueConverter<DateTime, DateTime>(v => v.ToUniversalTime(), v => DateTime.SpecifyKind(v, DateTimeKind.Utc));
            var dateTimeNullableConverter = new ValueConverter<DateTime?, DateTime?>(v => v.HasValue ? v.Value.ToUniversalTime() : v, v => v.HasValue ? DateTime.SpecifyKind(v.Value, DateTimeKind.Utc) : v);

            foreach (var entityType in modelBuilder.Model.GetEntityTypes())
            {
                // Keyless entity types are skipped, so their DateTime properties get no converter.
                if (entityType.IsKeyless)
                    continue;

                foreach (var property in entityType.GetProperties())
                {
                    if (property.ClrType == typeof(DateTime))
                        property.SetValueConverter(dateTimeConverter);
                    else if (property.ClrType == typeof(DateTime?))
                        property.SetValueConverter(dateTimeNullableConverter);
                }
            }
        }
    }
}
