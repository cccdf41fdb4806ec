/*
 * Entity Framework Core model for a SQLite database whose one table lists blocked auth key ids.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Kaleidoscope
{
    internal sealed class BlockedAuthKey
    {
        /// <summary>
        /// The key id is the primary key and holds at most 256 characters.
        /// </summary>
        [Key]
        [MaxLength(256)]
        public string KeyId { get; set; }
    }

    internal sealed class dbMasterSchemaContext : DbContext
    {
        private readonly string ConnectionString;

        public dbMasterSchemaContext() { }

        public dbMasterSchemaContext(string ConnectionString)
            : base()
        {
            this.ConnectionString = ConnectionString;
        }

        /// <summary>
        /// Options supplied from outside take precedence. Otherwise SQLite is used with the given
        /// connection string, or with 'Data Source=mydb.db' when none was passed, as happens with
        /// the parameterless constructor.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!optionsBuilder.IsConfigured)
            {
                optionsBuilder.UseSqlite(this.ConnectionString ?? "Data Source=mydb.db");
            }
        }

        public DbSet<BlockedAuthKey> BlockedAuthKeys { get; set; }

        /// <summary>
        /// DateTime values are converted to UTC on write and marked as UTC on read, so values read
        /// back carry a Utc kind. Keyless entity types are skipped. BlockedAuthKey has no DateTime
        /// property, so the loop only affects DateTime properties on other entity types in the
        /// model.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<BlockedAuthKey>(entity =>
            {
            });

            var dateTimeConverter = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<DateTime, DateTime>(
                 v => v.ToUniversalTime(),
                 v => DateTime.SpecifyKind(v, DateTimeKind.Utc)
             );

            var dateTimeNullableConverter = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<DateTime?, DateTime?>(
                v => v.HasValue ? v.Value.ToUniversalTime() : v,
                v => v.HasValue ? DateTime.SpecifyKind(v.Value, DateTimeKind.Utc) : v
            );

            foreach (var entityType in modelBuilder.Model.GetEntityTypes())
            {
                if (entityType.IsKeyless)
                    continue;

                foreach (var property in entityType.GetProperties())
                {
                    if (property.ClrType == typeof(DateTime))
                    {
                        property.SetValueConverter(dateTimeConverter);
                    }
                    else if (property.ClrType == typeof(DateTime?))
                    {
                        property.SetValueConverter(dateTimeNullableConverter);
                    }
                }
            }
        }
    }
}
