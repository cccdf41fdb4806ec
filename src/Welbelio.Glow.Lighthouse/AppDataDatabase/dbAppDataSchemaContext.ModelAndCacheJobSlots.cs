/*
 * Provides an abstract Entity Framework Core context that picks its database provider when first
 * configured, from the ProviderName string a subclass returns, and uses a built-in default
 * connection string when none was stored. Model building runs in three steps: it configures the
 * AppMutex entity, calls SetupGeneratedModels, and then walks every keyed entity type so that each
 * DateTime and DateTime? property is written as UTC and read back marked UTC. The remaining
 * members map an integer slot from 0 to 24 onto a numbered class of one entity family. Depending
 * on the member, they create an instance, return the class's Type, or return its set as a query
 * over the family's base type. A slot outside 0 to 24 yields null rather than an exception, so
 * every caller has to check the result.
 */
using Microsoft.EntityFrameworkCore;
using Npgsql.EntityFrameworkCore.PostgreSQL.Infrastructure;
using static Microsoft.EntityFrameworkCore.NpgsqlDbContextOptionsBuilderExtensions;
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public abstract partial class dbAppDataSchemaContext : DbContext
{
    /// <summary>
    /// Only the string constructor sets this. With the other constructors it stays null, and
    /// OnConfiguring falls back to the selected provider's default string.
    /// </summary>
    private string? ConnectionString;
    /// <summary>
    /// Both OnConfiguring and OnModelCreating compare this with exact, case-sensitive string
    /// equality. Only "Sqlite", "MySql", "MSSQL" and "PostgreSQL" select a provider, and any other
    /// value leaves the builder without one and skips the TEXT column mappings.
    /// </summary>
    public abstract string ProviderName { get; }

    /// <summary>
    /// ConnectionString stays null here, so each provider branch in OnConfiguring uses its own
    /// default connection string.
    /// </summary>
    public dbAppDataSchemaContext() { }
    /// <summary>
    /// If these options already configure a provider, IsConfigured is true and OnConfiguring adds
    /// nothing. On this path ProviderName has no effect on the connection.
    /// </summary>
    public dbAppDataSchemaContext(DbContextOptions<dbAppDataSchemaContext> options)
        : base(options) { }
    /// <summary>
    /// The string is only stored here and read later in OnConfiguring, so it has to suit whichever
    /// provider ProviderName selects.
    /// </summary>
    public dbAppDataSchemaContext(string ConnectionString)
    {
        this.ConnectionString = ConnectionString;
    }

    /// <summary>
    /// Each branch uses the stored connection string when it is non-null, otherwise a hard-coded
    /// default for that provider.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // Options that were already configured, for example through the options constructor, take
        // precedence over everything ProviderName would choose.
        if (!optionsBuilder.IsConfigured)
        {
            if (ProviderName == "Sqlite")
            {
                optionsBuilder
                    .UseSqlite(this.ConnectionString ?? "Data Source=mydb.db");
            }
            else if (ProviderName == "MySql")
            {
                // This is copied into a local because the helper below takes it by ref. The
                // default string also carries a ServerVersion key next to the connection settings.
                string ConnectionString = this.ConnectionString ?? "Server=localhost;Database=mydb;Uid=root;Pwd=root;ServerVersion=8.0.0-mysql";
                // The helper returns the ServerVersion that UseMySql requires. Because the string
                // is passed by ref, the helper may change the local, and UseMySql receives the
                // string as it stands after this call.
                ServerVersion ServerVersion = Helpers.GetMySqlServerVersion(ref ConnectionString);
                optionsBuilder.UseMySql(ConnectionString, ServerVersion, o =>
                                                                            {
                                                                                // Makes EF Core inline the values of a parameterized
                                                                                // collection, such as the list in a Contains filter,
                                                                                // into the SQL as constants instead of sending them
                                                                                // as one parameter. This setting is applied only for
                                                                                // MySQL.
                                                                                o.TranslateParameterizedCollectionsToConstants();
                                                                            });
            }
            else if (ProviderName == "MSSQL")
            {
                // When nothing was stored, this falls back to a local default that uses integrated
                // authentication instead of a user name and password.
                optionsBuilder.UseSqlServer(this.ConnectionString ?? @"Server=localhost;Database=mydb;Trusted_Connection=True;");
            }
            else if (ProviderName == "PostgreSQL")
            {
                // This is the last provider checked. A ProviderName that matches none of the four
                // branches passes through with no provider configured.
                optionsBuilder.UseNpgsql(this.ConnectionString ?? @"User ID=root;Password=myPassword;Host=localhost;Port=5432;Database=mydb;CommandTimeout=300;");
            }
        }
    }

    /// <summary>
    /// This is the only set declared as a property. The numbered slot entities are reached through
    /// Set calls in the helper methods below.
    /// </summary>
    public virtual DbSet<AppMutex> AppMutexes { get; set; }

    /// <summary>
    /// The order of steps matters. The converter loop at the end iterates over the entity types
    /// present at that point, so anything registered by SetupGeneratedModels also receives the UTC
    /// converters.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<AppMutex>(entity =>
        {
            // The unique index allows one row per combination of QuantumSpaceId,
            // ServiceNameNormalized and Name, so inserting a duplicate fails in the database.
            // HasPrefixLength gives lengths in column order: 0 for QuantumSpaceId, 128 for
            // ServiceNameNormalized and 512 for Name. MySQL needs a prefix length to index a TEXT
            // column such as Name becomes below, and it then judges uniqueness on those prefixes,
            // so two Names sharing their first 512 characters collide.
            entity.HasIndex(e => new { e.QuantumSpaceId, e.ServiceNameNormalized, e.Name }).IsUnique().HasPrefixLength(0, 128, 512);
            // EF Core adds Timestamp to the WHERE clause of updates and deletes. If another writer
            // changed it after the row was read, SaveChanges throws DbUpdateConcurrencyException
            // and the row is not written.
            entity.Property(e => e.Timestamp).IsConcurrencyToken();
            // This is a non-unique index serving lookups and range filters on the expiry column.
            entity.HasIndex(e => e.AbsoluteExpirationAt);

            // Only MySQL and SQL Server get TEXT columns. On SQL Server only Description does,
            // because Name is in the unique index and is compared with equality. SQLite and
            // PostgreSQL keep the provider's default string mapping.
            if (ProviderName == "MySql" || ProviderName == "MSSQL")
            {
                if (ProviderName == "MySql")
                    entity.Property(p => p.Name)
                          .HasColumnType("TEXT");

                entity.Property(p => p.Description)
                      .HasColumnType("TEXT");
            }
        });
        // This call runs after AppMutex is configured and before the DateTime pass, so the loop
        // below also covers entity types that exist in the model once it returns.
        SetupGeneratedModels(modelBuilder);

        // On save, ToUniversalTime keeps a Utc value as it is but shifts a Local or Unspecified
        // value from the machine's time zone. For example, 10:00 Local at UTC+2 is stored as
        // 08:00. On read, nothing is shifted: the stored 08:00 is only stamped with Kind Utc. One
        // converter instance is shared by all non-nullable DateTime properties.
        var dateTimeConverter = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<DateTime, DateTime>(v => v.ToUniversalTime(), v => DateTime.SpecifyKind(v, DateTimeKind.Utc));
        // This is the same conversion for DateTime?, with null passing through unchanged in both
        // directions.
        var nullableDateTimeConverter  = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<DateTime?, DateTime?>(v => v.HasValue ? v.Value.ToUniversalTime() : v, v => v.HasValue ? DateTime.SpecifyKind(v.Value, DateTimeKind.Utc) : v );
        foreach (var entityType in modelBuilder.Model.GetEntityTypes())
        {
            // Keyless entity types get no converters, so their date values keep whatever Kind the
            // provider returns.
            if (entityType.IsKeyless)
                continue;

            foreach (var property in entityType.GetProperties())
            {
                // Matching is by exact CLR type, so DateTimeOffset and other date types keep their
                // default mapping.
                if (property.ClrType == typeof(DateTime))
                {
                    property.SetValueConverter(dateTimeConverter);
                }
                else if (property.ClrType == typeof(DateTime?))
                {
                    // A separate branch is needed because typeof(DateTime?) is a different type
                    // from typeof(DateTime) and would not match the first test.
                    property.SetValueConverter(nullableDateTimeConverter);
                }
            }
        }
    }

    // ----------------------------
    // Typed type resolution helpers
    // ----------------------------
    public AppCache? CreateAppCache(int slot) =>
        slot switch
        {
            0 => new AppCache0(),
            1 => new AppCache1(),
            2 => new AppCache2(),
            3 => new AppCache3(),
            4 => new AppCache4(),
            5 => new AppCache5(),
            6 => new AppCache6(),
            7 => new AppCache7(),
            8 => new AppCache8(),
            9 => new AppCache9(),
            10 => new AppCache10(),
            11 => new AppCache11(),
            12 => new AppCache12(),
            13 => new AppCache13(),
            14 => new AppCache14(),
            15 => new AppCache15(),
            16 => new AppCache16(),
            17 => new AppCache17(),
            18 => new AppCache18(),
            19 => new AppCache19(),
            20 => new AppCache20(),
            21 => new AppCache21(),
            22 => new AppCache22(),
            23 => new AppCache23(),
            24 => new AppCache24(),
            _ => null
        };
    /// <summary>
    /// Returns a new AppCacheEntry of the class numbered by slot, typed as the base class. For
    /// example, slot 3 gives AppCacheEntry3, while slot 25 or -1 gives null. The object is not
    /// tracked until it is added to a context, so nothing is saved until then.
    /// </summary>
    public AppCacheEntry? CreateAppCacheEntry(int slot) =>
        slot switch
        {
            0 => new AppCacheEntry0(),
            1 => new AppCacheEntry1(),
            2 => new AppCacheEntry2(),
            3 => new AppCacheEntry3(),
            4 => new AppCacheEntry4(),
            5 => new AppCacheEntry5(),
            6 => new AppCacheEntry6(),
            7 => new AppCacheEntry7(),
            8 => new AppCacheEntry8(),
            9 => new AppCacheEntry9(),
            10 => new AppCacheEntry10(),
            11 => new AppCacheEntry11(),
            12 => new AppCacheEntry12(),
            13 => new AppCacheEntry13(),
            14 => new AppCacheEntry14(),
            15 => new AppCacheEntry15(),
            16 => new AppCacheEntry16(),
            17 => new AppCacheEntry17(),
            18 => new AppCacheEntry18(),
            19 => new AppCacheEntry19(),
            20 => new AppCacheEntry20(),
            21 => new AppCacheEntry21(),
            22 => new AppCacheEntry22(),
            23 => new AppCacheEntry23(),
            24 => new AppCacheEntry24(),
            _ => null
        };
    /// <summary>
    /// The slot number picks the concrete class, so slot 7 gives AppCacheTag7. The switch has 25
    /// arms covering 0 to 24, and any other value returns null.
    /// </summary>
    public AppCacheTag? CreateAppCacheTag(int slot) =>
        slot switch
        {
            0 => new AppCacheTag0(),
            1 => new AppCacheTag1(),
            2 => new AppCacheTag2(),
            3 => new AppCacheTag3(),
            4 => new AppCacheTag4(),
            5 => new AppCacheTag5(),
            6 => new AppCacheTag6(),
            7 => new AppCacheTag7(),
            8 => new AppCacheTag8(),
            9 => new AppCacheTag9(),
            10 => new AppCacheTag10(),
            11 => new AppCacheTag11(),
            12 => new AppCacheTag12(),
            13 => new AppCacheTag13(),
            14 => new AppCacheTag14(),
            15 => new AppCacheTag15(),
            16 => new AppCacheTag16(),
            17 => new AppCacheTag17(),
            18 => new AppCacheTag18(),
            19 => new AppCacheTag19(),
            20 => new AppCacheTag20(),
            21 => new AppCacheTag21(),
            22 => new AppCacheTag22(),
            23 => new AppCacheTag23(),
            24 => new AppCacheTag24(),
            _ => null
        };
    /// <summary>
    /// This is the AppCacheEntryTag factory, built on the same 0 to 24 mapping. The returned
    /// instance is new and not attached to this or any other context.
    /// </summary>
    public AppCacheEntryTag? CreateAppCacheEntryTag(int slot) =>
        slot switch
        {
            0 => new AppCacheEntryTag0(),
            1 => new AppCacheEntryTag1(),
            2 => new AppCacheEntryTag2(),
            3 => new AppCacheEntryTag3(),
            4 => new AppCacheEntryTag4(),
            5 => new AppCacheEntryTag5(),
            6 => new AppCacheEntryTag6(),
            7 => new AppCacheEntryTag7(),
            8 => new AppCacheEntryTag8(),
            9 => new AppCacheEntryTag9(),
            10 => new AppCacheEntryTag10(),
            11 => new AppCacheEntryTag11(),
            12 => new AppCacheEntryTag12(),
            13 => new AppCacheEntryTag13(),
            14 => new AppCacheEntryTag14(),
            15 => new AppCacheEntryTag15(),
            16 => new AppCacheEntryTag16(),
            17 => new AppCacheEntryTag17(),
            18 => new AppCacheEntryTag18(),
            19 => new AppCacheEntryTag19(),
            20 => new AppCacheEntryTag20(),
            21 => new AppCacheEntryTag21(),
            22 => new AppCacheEntryTag22(),
            23 => new AppCacheEntryTag23(),
            24 => new AppCacheEntryTag24(),
            _ => null
        };

    /// <summary>
    /// This method is static, so it works without a context instance. It returns the Type object
    /// rather than an instance, for code that has to name the class at run time, and returns null
    /// outside 0 to 24.
    /// </summary>
    public static Type? GetAppCacheType(int slot) =>
        slot switch
        {
            0 => typeof(AppCache0),
            1 => typeof(AppCache1),
            2 => typeof(AppCache2),
            3 => typeof(AppCache3),
            4 => typeof(AppCache4),
            5 => typeof(AppCache5),
            6 => typeof(AppCache6),
            7 => typeof(AppCache7),
            8 => typeof(AppCache8),
            9 => typeof(AppCache9),
            10 => typeof(AppCache10),
            11 => typeof(AppCache11),
            12 => typeof(AppCache12),
            13 => typeof(AppCache13),
            14 => typeof(AppCache14),
            15 => typeof(AppCache15),
            16 => typeof(AppCache16),
            17 => typeof(AppCache17),
            18 => typeof(AppCache18),
            19 => typeof(AppCache19),
            20 => typeof(AppCache20),
            21 => typeof(AppCache21),
            22 => typeof(AppCache22),
            23 => typeof(AppCache23),
            24 => typeof(AppCache24),
            _ => null
        };
    /// <summary>
    /// This is the same lookup for AppCacheEntry classes. In every arm, the number in the class
    /// name equals the slot.
    /// </summary>
    public static Type? GetAppCacheEntryType(int slot) =>
        slot switch
        {
            0 => typeof(AppCacheEntry0),
            1 => typeof(AppCacheEntry1),
            2 => typeof(AppCacheEntry2),
            3 => typeof(AppCacheEntry3),
            4 => typeof(AppCacheEntry4),
            5 => typeof(AppCacheEntry5),
            6 => typeof(AppCacheEntry6),
            7 => typeof(AppCacheEntry7),
            8 => typeof(AppCacheEntry8),
            9 => typeof(AppCacheEntry9),
            10 => typeof(AppCacheEntry10),
            11 => typeof(AppCacheEntry11),
            12 => typeof(AppCacheEntry12),
            13 => typeof(AppCacheEntry13),
            14 => typeof(AppCacheEntry14),
            15 => typeof(AppCacheEntry15),
            16 => typeof(AppCacheEntry16),
            17 => typeof(AppCacheEntry17),
            18 => typeof(AppCacheEntry18),
            19 => typeof(AppCacheEntry19),
            20 => typeof(AppCacheEntry20),
            21 => typeof(AppCacheEntry21),
            22 => typeof(AppCacheEntry22),
            23 => typeof(AppCacheEntry23),
            24 => typeof(AppCacheEntry24),
            _ => null
        };

    /// <summary>
    /// Returns this.Set for the slot's class, upcast to IQueryable of the base type so that one
    /// code path can query any slot. No SQL runs until the query is enumerated, and filters
    /// composed on the result are translated for that one class.
    /// </summary>
    public IQueryable<AppCache>? GetAppCaches(int slot) =>
        slot switch
        {
            0 => this.Set<AppCache0>(),
            1 => this.Set<AppCache1>(),
            2 => this.Set<AppCache2>(),
            3 => this.Set<AppCache3>(),
            4 => this.Set<AppCache4>(),
            5 => this.Set<AppCache5>(),
            6 => this.Set<AppCache6>(),
            7 => this.Set<AppCache7>(),
            8 => this.Set<AppCache8>(),
            9 => this.Set<AppCache9>(),
            10 => this.Set<AppCache10>(),
            11 => this.Set<AppCache11>(),
            12 => this.Set<AppCache12>(),
            13 => this.Set<AppCache13>(),
            14 => this.Set<AppCache14>(),
            15 => this.Set<AppCache15>(),
            16 => this.Set<AppCache16>(),
            17 => this.Set<AppCache17>(),
            18 => this.Set<AppCache18>(),
            19 => this.Set<AppCache19>(),
            20 => this.Set<AppCache20>(),
            21 => this.Set<AppCache21>(),
            22 => this.Set<AppCache22>(),
            23 => this.Set<AppCache23>(),
            24 => this.Set<AppCache24>(),
            _ => null
        };
    /// <summary>
    /// Because the result is typed as IQueryable&lt;AppCacheEntry&gt;, only query operators are
    /// available. To add rows, create an object with CreateAppCacheEntry and add it through the
    /// context.
    /// </summary>
    public IQueryable<AppCacheEntry>? GetAppCacheEntries(int slot) =>
        slot switch
        {
            0 => this.Set<AppCacheEntry0>(),
            1 => this.Set<AppCacheEntry1>(),
            2 => this.Set<AppCacheEntry2>(),
            3 => this.Set<AppCacheEntry3>(),
            4 => this.Set<AppCacheEntry4>(),
            5 => this.Set<AppCacheEntry5>(),
            6 => this.Set<AppCacheEntry6>(),
            7 => this.Set<AppCacheEntry7>(),
            8 => this.Set<AppCacheEntry8>(),
            9 => this.Set<AppCacheEntry9>(),
            10 => this.Set<AppCacheEntry10>(),
            11 => this.Set<AppCacheEntry11>(),
            12 => this.Set<AppCacheEntry12>(),
            13 => this.Set<AppCacheEntry13>(),
            14 => this.Set<AppCacheEntry14>(),
            15 => this.Set<AppCacheEntry15>(),
            16 => this.Set<AppCacheEntry16>(),
            17 => this.Set<AppCacheEntry17>(),
            18 => this.Set<AppCacheEntry18>(),
            19 => this.Set<AppCacheEntry19>(),
            20 => this.Set<AppCacheEntry20>(),
            21 => this.Set<AppCacheEntry21>(),
            22 => this.Set<AppCacheEntry22>(),
            23 => this.Set<AppCacheEntry23>(),
            24 => this.Set<AppCacheEntry24>(),
            _ => null
        };
    /// <summary>
    /// Queries returned here run through this context, so tracked results share its change tracker
    /// and lifetime like any other set query.
    /// </summary>
    public IQueryable<AppCacheTag>? GetAppCacheTags(int slot) =>
        slot switch
        {
            0 => this.Set<AppCacheTag0>(),
            1 => this.Set<AppCacheTag1>(),
            2 => this.Set<AppCacheTag2>(),
            3 => this.Set<AppCacheTag3>(),
            4 => this.Set<AppCacheTag4>(),
            5 => this.Set<AppCacheTag5>(),
            6 => this.Set<AppCacheTag6>(),
            7 => this.Set<AppCacheTag7>(),
            8 => this.Set<AppCacheTag8>(),
            9 => this.Set<AppCacheTag9>(),
            10 => this.Set<AppCacheTag10>(),
            11 => this.Set<AppCacheTag11>(),
            12 => this.Set<AppCacheTag12>(),
            13 => this.Set<AppCacheTag13>(),
            14 => this.Set<AppCacheTag14>(),
            15 => this.Set<AppCacheTag15>(),
            16 => this.Set<AppCacheTag16>(),
            17 => this.Set<AppCacheTag17>(),
            18 => this.Set<AppCacheTag18>(),
            19 => this.Set<AppCacheTag19>(),
            20 => this.Set<AppCacheTag20>(),
            21 => this.Set<AppCacheTag21>(),
            22 => this.Set<AppCacheTag22>(),
            23 => this.Set<AppCacheTag23>(),
            24 => this.Set<AppCacheTag24>(),
            _ => null
        };
    /// <summary>
    /// This is the job-queue factory. It returns a new, detached instance for slots 0 to 24 and
    /// null for any other slot.
    /// </summary>
    public AppJobQueue? CreateAppJobQueue(int slot) =>
        slot switch
        {
            0 => new AppJobQueue0(),
            1 => new AppJobQueue1(),
            2 => new AppJobQueue2(),
            3 => new AppJobQueue3(),
            4 => new AppJobQueue4(),
            5 => new AppJobQueue5(),
            6 => new AppJobQueue6(),
            7 => new AppJobQueue7(),
            8 => new AppJobQueue8(),
            9 => new AppJobQueue9(),
            10 => new AppJobQueue10(),
            11 => new AppJobQueue11(),
            12 => new AppJobQueue12(),
            13 => new AppJobQueue13(),
            14 => new AppJobQueue14(),
            15 => new AppJobQueue15(),
            16 => new AppJobQueue16(),
            17 => new AppJobQueue17(),
            18 => new AppJobQueue18(),
            19 => new AppJobQueue19(),
            20 => new AppJobQueue20(),
            21 => new AppJobQueue21(),
            22 => new AppJobQueue22(),
            23 => new AppJobQueue23(),
            24 => new AppJobQueue24(),
            _ => null
        };
    /// <summary>
    /// An out-of-range slot gives null instead of an exception. Using the result unchecked would
    /// surface the bad slot only later, as a NullReferenceException.
    /// </summary>
    public AppJob? CreateAppJob(int slot) =>
        slot switch
        {
            0 => new AppJob0(),
            1 => new AppJob1(),
            2 => new AppJob2(),
            3 => new AppJob3(),
            4 => new AppJob4(),
            5 => new AppJob5(),
            6 => new AppJob6(),
            7 => new AppJob7(),
            8 => new AppJob8(),
            9 => new AppJob9(),
            10 => new AppJob10(),
            11 => new AppJob11(),
            12 => new AppJob12(),
            13 => new AppJob13(),
            14 => new AppJob14(),
            15 => new AppJob15(),
            16 => new AppJob16(),
            17 => new AppJob17(),
            18 => new AppJob18(),
            19 => new AppJob19(),
            20 => new AppJob20(),
            21 => new AppJob21(),
            22 => new AppJob22(),
            23 => new AppJob23(),
            24 => new AppJob24(),
            _ => null
        };
    /// <summary>
    /// This follows the same slot-to-class mapping as CreateAppJobQueue, so the same slot number
    /// names matching classes in both families.
    /// </summary>
    public AppJobQueueTag? CreateAppJobQueueTag(int slot) =>
        slot switch
        {
            0 => new AppJobQueueTag0(),
            1 => new AppJobQueueTag1(),
            2 => new AppJobQueueTag2(),
            3 => new AppJobQueueTag3(),
            4 => new AppJobQueueTag4(),
            5 => new AppJobQueueTag5(),
            6 => new AppJobQueueTag6(),
            7 => new AppJobQueueTag7(),
            8 => new AppJobQueueTag8(),
            9 => new AppJobQueueTag9(),
            10 => new AppJobQueueTag10(),
            11 => new AppJobQueueTag11(),
            12 => new AppJobQueueTag12(),
            13 => new AppJobQueueTag13(),
            14 => new AppJobQueueTag14(),
            15 => new AppJobQueueTag15(),
            16 => new AppJobQueueTag16(),
            17 => new AppJobQueueTag17(),
            18 => new AppJobQueueTag18(),
            19 => new AppJobQueueTag19(),
            20 => new AppJobQueueTag20(),
            21 => new AppJobQueueTag21(),
            22 => new AppJobQueueTag22(),
            23 => new AppJobQueueTag23(),
            24 => new AppJobQueueTag24(),
            _ => null
        };
    /// <summary>
    /// This is the AppJobTag factory. It uses the same 0 to 24 range and the same null result for
    /// any other slot.
    /// </summary>
    public AppJobTag? CreateAppJobTag(int slot) =>
        slot switch
        {
            0 => new AppJobTag0(),
            1 => new AppJobTag1(),
            2 => new AppJobTag2(),
            3 => new AppJobTag3(),
            4 => new AppJobTag4(),
            5 => new AppJobTag5(),
            6 => new AppJobTag6(),
            7 => new AppJobTag7(),
            8 => new AppJobTag8(),
            9 => new AppJobTag9(),
            10 => new AppJobTag10(),
            11 => new AppJobTag11(),
            12 => new AppJobTag12(),
            13 => new AppJobTag13(),
            14 => new AppJobTag14(),
            15 => new AppJobTag15(),
            16 => new AppJobTag16(),
            17 => new AppJobTag17(),
            18 => new AppJobTag18(),
            19 => new AppJobTag19(),
            20 => new AppJobTag20(),
            21 => new AppJobTag21(),
            22 => new AppJobTag22(),
            23 => new AppJobTag23(),
            24 => new AppJobTag24(),
            _ => null
        };

    /// <summary>
    /// Returns the slot's job-queue set as IQueryable of the base type, or null when the slot is
    /// outside 0 to 24.
    /// </summary>
    public IQueryable<AppJobQueue>? GetAppJobQueues(int slot) =>
        slot switch
        {
            0 => this.Set<AppJobQueue0>(),
            1 => this.Set<AppJobQueue1>(),
            2 => this.Set<AppJobQueue2>(),
            3 => this.Set<AppJobQueue3>(),
            4 => this.Set<AppJobQueue4>(),
            5 => this.Set<AppJobQueue5>(),
            6 => this.Set<AppJobQueue6>(),
            7 => this.Set<AppJobQueue7>(),
            8 => this.Set<AppJobQueue8>(),
            9 => this.Set<AppJobQueue9>(),
            10 => this.Set<AppJobQueue10>(),
            11 => this.Set<AppJobQueue11>(),
            12 => this.Set<AppJobQueue12>(),
            13 => this.Set<AppJobQueue13>(),
            14 => this.Set<AppJobQueue14>(),
            15 => this.Set<AppJobQueue15>(),
            16 => this.Set<AppJobQueue16>(),
            17 => this.Set<AppJobQueue17>(),
            18 => this.Set<AppJobQueue18>(),
            19 => this.Set<AppJobQueue19>(),
            20 => this.Set<AppJobQueue20>(),
            21 => this.Set<AppJobQueue21>(),
            22 => this.Set<AppJobQueue22>(),
            23 => this.Set<AppJobQueue23>(),
            24 => this.Set<AppJobQueue24>(),
            _ => null
        };
    /// <summary>
    /// Returns the job set for the slot. Composing filters on it before enumeration keeps them in
    /// the SQL rather than applying them in memory.
    /// </summary>
    public IQueryable<AppJob>? GetAppJobs(int slot) =>
        slot switch
        {
            0 => this.Set<AppJob0>(),
            1 => this.Set<AppJob1>(),
            2 => this.Set<AppJob2>(),
            3 => this.Set<AppJob3>(),
            4 => this.Set<AppJob4>(),
            5 => this.Set<AppJob5>(),
            6 => this.Set<AppJob6>(),
            7 => this.Set<AppJob7>(),
            8 => this.Set<AppJob8>(),
            9 => this.Set<AppJob9>(),
            10 => this.Set<AppJob10>(),
            11 => this.Set<AppJob11>(),
            12 => this.Set<AppJob12>(),
            13 => this.Set<AppJob13>(),
            14 => this.Set<AppJob14>(),
            15 => this.Set<AppJob15>(),
            16 => this.Set<AppJob16>(),
            17 => this.Set<AppJob17>(),
            18 => this.Set<AppJob18>(),
            19 => this.Set<AppJob19>(),
            20 => this.Set<AppJob20>(),
            21 => this.Set<AppJob21>(),
            22 => this.Set<AppJob22>(),
            23 => this.Set<AppJob23>(),
            24 => this.Set<AppJob24>(),
            _ => null
        };
    /// <summary>
    /// Returns the job-queue-tag set for the slot, upcast in the same way as the other query
    /// helpers, with null outside 0 to 24.
    /// </summary>
    public IQueryable<AppJobQueueTag>? GetAppJobQueueTags(int slot) =>
        slot switch
        {
            0 => this.Set<AppJobQueueTag0>(),
            1 => this.Set<AppJobQueueTag1>(),
            2 => this.Set<AppJobQueueTag2>(),
            3 => this.Set<AppJobQueueTag3>(),
            4 => this.Set<AppJobQueueTag4>(),
            5 => this.Set<AppJobQueueTag5>(),
            6 => this.Set<AppJobQueueTag6>(),
            7 => this.Set<AppJobQueueTag7>(),
            8 => this.Set<AppJobQueueTag8>(),
            9 => this.Set<AppJobQueueTag9>(),
            10 => this.Set<AppJobQueueTag10>(),
            11 => this.Set<AppJobQueueTag11>(),
            12 => this.Set<AppJobQueueTag12>(),
            13 => this.Set<AppJobQueueTag13>(),
            14 => this.Set<AppJobQueueTag14>(),
            15 => this.Set<AppJobQueueTag15>(),
            16 => this.Set<AppJobQueueTag16>(),
            17 => this.Set<AppJobQueueTag17>(),
            18 => this.Set<AppJobQueueTag18>(),
            19 => this.Set<AppJobQueueTag19>(),
            20 => this.Set<AppJobQueueTag20>(),
            21 => this.Set<AppJobQueueTag21>(),
            22 => this.Set<AppJobQueueTag22>(),
            23 => this.Set<AppJobQueueTag23>(),
            24 => this.Set<AppJobQueueTag24>(),
            _ => null
        };
    /// <summary>
    /// This is the AppFSMBucket factory. It creates instances only and applies the same rule: slots
    /// 0 to 24 give a new detached object, and anything else gives null.
    /// </summary>
    public AppFSMBucket? CreateAppFSMBucket(int slot) =>
        slot switch
        {
            0 => new AppFSMBucket0(),
            1 => new AppFSMBucket1(),
            2 => new AppFSMBucket2(),
            3 => new AppFSMBucket3(),
            4 => new AppFSMBucket4(),
            5 => new AppFSMBucket5(),
            6 => new AppFSMBucket6(),
            7 => new AppFSMBucket7(),
            8 => new AppFSMBucket8(),
            9 => new AppFSMBucket9(),
            10 => new AppFSMBucket10(),
            11 => new AppFSMBucket11(),
            12 => new AppFSMBucket12(),
            13 => new AppFSMBucket13(),
            14 => new AppFSMBucket14(),
            15 => new AppFSMBucket15(),
            16 => new AppFSMBucket16(),
            17 => new AppFSMBucket17(),
            18 => new AppFSMBucket18(),
            19 => new AppFSMBucket19(),
            20 => new AppFSMBucket20(),
            21 => new AppFSMBucket21(),
            22 => new AppFSMBucket22(),
            23 => new AppFSMBucket23(),
            24 => new AppFSMBucket24(),
            _ => null
        };
}
