using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Logging schema: the shared strings tables and 25 sets (slots) of rays, entries and entry
/// properties (tables Rays{n}, LogEntries{n}, LogEntryProperty{n}), one set per logging slot. A
/// subclass supplies ProviderName, which selects the EF Core provider whenever no options were
/// passed in (as the AppData and Metrics contexts do).
/// </summary>
public abstract partial class dbLoggingSchemaContext : DbContext
{
    public dbLoggingSchemaContext() { }
    public dbLoggingSchemaContext(DbContextOptions<dbLoggingSchemaContext> options) : base(options) { }
    public dbLoggingSchemaContext(string ConnectionString)
    {
        this.ConnectionString = ConnectionString;
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        if (!optionsBuilder.IsConfigured)
        {
            if (ProviderName == "Sqlite")
            {
                optionsBuilder.UseSqlite(this.ConnectionString ?? "Data Source=logging.db");
            }
            else if (ProviderName == "MySql")
            {
                string ConnectionString = this.ConnectionString ?? "Server=localhost;Database=glow_logging;Uid=root;Pwd=root;ServerVersion=8.0.0-mysql";
                var ServerVersion = Helpers.GetMySqlServerVersion(ref ConnectionString);
                optionsBuilder.UseMySql(ConnectionString, ServerVersion, o => o.TranslateParameterizedCollectionsToConstants());
            }
            else if (ProviderName == "MSSQL")
            {
                optionsBuilder.UseSqlServer(this.ConnectionString ?? @"Server=localhost;Database=glow_logging;Trusted_Connection=True;");
            }
            else if (ProviderName == "PostgreSQL")
            {
                optionsBuilder.UseNpgsql(this.ConnectionString ?? @"User ID=root;Password=myPassword;Host=localhost;Port=5432;Database=glow_logging;CommandTimeout=300;");
            }
        }
    }

    public virtual DbSet<StringsAppData> StringsAppData { get; set; }
    public virtual DbSet<StringsCategory> StringsCategory { get; set; }
    public virtual DbSet<StringsEntryProtocol> StringsEntryProtocol { get; set; }
    public virtual DbSet<StringsEntryResource> StringsEntryResource { get; set; }
    public virtual DbSet<StringsException> StringsException { get; set; }
    public virtual DbSet<StringsExitResult> StringsExitResult { get; set; }
    public virtual DbSet<StringsMessage> StringsMessage { get; set; }
    public virtual DbSet<StringsPropertyKey> StringsPropertyKey { get; set; }
    public virtual DbSet<StringsPropertyValue> StringsPropertyValue { get; set; }
    public virtual DbSet<StringsRouteLookup> StringsRouteLookup { get; set; }
    public virtual DbSet<StringsState> StringsState { get; set; }
    public virtual DbSet<StringsStateType> StringsStateType { get; set; }
    public virtual DbSet<StringsTag> StringsTag { get; set; }
    public virtual DbSet<LogEntryMetadata> LogEntryMetadata { get; set; }
    public virtual DbSet<JobRunLog> JobRunLogs { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // The sets share base classes but each set has its own tables, so the base classes are
        // not mapped (no inheritance hierarchy).
        modelBuilder.Ignore<LogRay>();
        modelBuilder.Ignore<LogEntry>();
        modelBuilder.Ignore<LogEntryProperty>();
        modelBuilder.Entity<LogRay0>().ToTable("Rays0");
        modelBuilder.Entity<LogEntry0>().ToTable("LogEntries0");
        modelBuilder.Entity<LogEntryProperty0>().ToTable("LogEntryProperty0");
        modelBuilder.Entity<LogRay1>().ToTable("Rays1");
        modelBuilder.Entity<LogEntry1>().ToTable("LogEntries1");
        modelBuilder.Entity<LogEntryProperty1>().ToTable("LogEntryProperty1");
        modelBuilder.Entity<LogRay2>().ToTable("Rays2");
        modelBuilder.Entity<LogEntry2>().ToTable("LogEntries2");
        modelBuilder.Entity<LogEntryProperty2>().ToTable("LogEntryProperty2");
        modelBuilder.Entity<LogRay3>().ToTable("Rays3");
        modelBuilder.Entity<LogEntry3>().ToTable("LogEntries3");
        modelBuilder.Entity<LogEntryProperty3>().ToTable("LogEntryProperty3");
        modelBuilder.Entity<LogRay4>().ToTable("Rays4");
        modelBuilder.Entity<LogEntry4>().ToTable("LogEntries4");
        modelBuilder.Entity<LogEntryProperty4>().ToTable("LogEntryProperty4");
        modelBuilder.Entity<LogRay5>().ToTable("Rays5");
        modelBuilder.Entity<LogEntry5>().ToTable("LogEntries5");
        modelBuilder.Entity<LogEntryProperty5>().ToTable("LogEntryProperty5");
        modelBuilder.Entity<LogRay6>().ToTable("Rays6");
        modelBuilder.Entity<LogEntry6>().ToTable("LogEntries6");
        modelBuilder.Entity<LogEntryProperty6>().ToTable("LogEntryProperty6");
        modelBuilder.Entity<LogRay7>().ToTable("Rays7");
        modelBuilder.Entity<LogEntry7>().ToTable("LogEntries7");
        modelBuilder.Entity<LogEntryProperty7>().ToTable("LogEntryProperty7");
        modelBuilder.Entity<LogRay8>().ToTable("Rays8");
        modelBuilder.Entity<LogEntry8>().ToTable("LogEntries8");
        modelBuilder.Entity<LogEntryProperty8>().ToTable("LogEntryProperty8");
        modelBuilder.Entity<LogRay9>().ToTable("Rays9");
        modelBuilder.Entity<LogEntry9>().ToTable("LogEntries9");
        modelBuilder.Entity<LogEntryProperty9>().ToTable("LogEntryProperty9");
        modelBuilder.Entity<LogRay10>().ToTable("Rays10");
        modelBuilder.Entity<LogEntry10>().ToTable("LogEntries10");
        modelBuilder.Entity<LogEntryProperty10>().ToTable("LogEntryProperty10");
        modelBuilder.Entity<LogRay11>().ToTable("Rays11");
        modelBuilder.Entity<LogEntry11>().ToTable("LogEntries11");
        modelBuilder.Entity<LogEntryProperty11>().ToTable("LogEntryProperty11");
        modelBuilder.Entity<LogRay12>().ToTable("Rays12");
        modelBuilder.Entity<LogEntry12>().ToTable("LogEntries12");
        modelBuilder.Entity<LogEntryProperty12>().ToTable("LogEntryProperty12");
        modelBuilder.Entity<LogRay13>().ToTable("Rays13");
        modelBuilder.Entity<LogEntry13>().ToTable("LogEntries13");
        modelBuilder.Entity<LogEntryProperty13>().ToTable("LogEntryProperty13");
        modelBuilder.Entity<LogRay14>().ToTable("Rays14");
        modelBuilder.Entity<LogEntry14>().ToTable("LogEntries14");
        modelBuilder.Entity<LogEntryProperty14>().ToTable("LogEntryProperty14");
        modelBuilder.Entity<LogRay15>().ToTable("Rays15");
        modelBuilder.Entity<LogEntry15>().ToTable("LogEntries15");
        modelBuilder.Entity<LogEntryProperty15>().ToTable("LogEntryProperty15");
        modelBuilder.Entity<LogRay16>().ToTable("Rays16");
        modelBuilder.Entity<LogEntry16>().ToTable("LogEntries16");
        modelBuilder.Entity<LogEntryProperty16>().ToTable("LogEntryProperty16");
        modelBuilder.Entity<LogRay17>().ToTable("Rays17");
        modelBuilder.Entity<LogEntry17>().ToTable("LogEntries17");
        modelBuilder.Entity<LogEntryProperty17>().ToTable("LogEntryProperty17");
        modelBuilder.Entity<LogRay18>().ToTable("Rays18");
        modelBuilder.Entity<LogEntry18>().ToTable("LogEntries18");
        modelBuilder.Entity<LogEntryProperty18>().ToTable("LogEntryProperty18");
        modelBuilder.Entity<LogRay19>().ToTable("Rays19");
        modelBuilder.Entity<LogEntry19>().ToTable("LogEntries19");
        modelBuilder.Entity<LogEntryProperty19>().ToTable("LogEntryProperty19");
        modelBuilder.Entity<LogRay20>().ToTable("Rays20");
        modelBuilder.Entity<LogEntry20>().ToTable("LogEntries20");
        modelBuilder.Entity<LogEntryProperty20>().ToTable("LogEntryProperty20");
        modelBuilder.Entity<LogRay21>().ToTable("Rays21");
        modelBuilder.Entity<LogEntry21>().ToTable("LogEntries21");
        modelBuilder.Entity<LogEntryProperty21>().ToTable("LogEntryProperty21");
        modelBuilder.Entity<LogRay22>().ToTable("Rays22");
        modelBuilder.Entity<LogEntry22>().ToTable("LogEntries22");
        modelBuilder.Entity<LogEntryProperty22>().ToTable("LogEntryProperty22");
        modelBuilder.Entity<LogRay23>().ToTable("Rays23");
        modelBuilder.Entity<LogEntry23>().ToTable("LogEntries23");
        modelBuilder.Entity<LogEntryProperty23>().ToTable("LogEntryProperty23");
        modelBuilder.Entity<LogRay24>().ToTable("Rays24");
        modelBuilder.Entity<LogEntry24>().ToTable("LogEntries24");
        modelBuilder.Entity<LogEntryProperty24>().ToTable("LogEntryProperty24");
        // Each ray points three times at StringsAppData and three times at StringsRouteLookup,
        // so those pairs are named here.
        for (int slot = 0; slot < 25; slot++)
        {
            var ray = modelBuilder.Entity(GetLogRayType(slot)!);
            ray.HasOne(typeof(StringsAppData), "App_UserId").WithMany($"LogRays{slot}_UserId").HasForeignKey("App_UserIdId");
            ray.HasOne(typeof(StringsAppData), "App_UserName").WithMany($"LogRays{slot}_UserName").HasForeignKey("App_UserNameId");
            ray.HasOne(typeof(StringsAppData), "App_UserEmail").WithMany($"LogRays{slot}_UserEmail").HasForeignKey("App_UserEmailId");
            ray.HasOne(typeof(StringsRouteLookup), "RouteLookup1").WithMany($"LogRays{slot}_1").HasForeignKey("RouteLookup1Id");
            ray.HasOne(typeof(StringsRouteLookup), "RouteLookup2").WithMany($"LogRays{slot}_2").HasForeignKey("RouteLookup2Id");
            ray.HasOne(typeof(StringsRouteLookup), "RouteLookup3").WithMany($"LogRays{slot}_3").HasForeignKey("RouteLookup3Id");
        }
    }

    /// <summary>Removes strings no log row refers to any more (Helpers.CleanupLogStrings).</summary>
    public static Task CleanupLogStrings() => Helpers.CleanupLogStrings();

    /// <summary>Rays of one logging slot; null for a slot out of range.</summary>
    public IQueryable<LogRay>? GetLogRays(int slot) =>
        slot switch
        {
            0 => this.Set<LogRay0>(),
            1 => this.Set<LogRay1>(),
            2 => this.Set<LogRay2>(),
            3 => this.Set<LogRay3>(),
            4 => this.Set<LogRay4>(),
            5 => this.Set<LogRay5>(),
            6 => this.Set<LogRay6>(),
            7 => this.Set<LogRay7>(),
            8 => this.Set<LogRay8>(),
            9 => this.Set<LogRay9>(),
            10 => this.Set<LogRay10>(),
            11 => this.Set<LogRay11>(),
            12 => this.Set<LogRay12>(),
            13 => this.Set<LogRay13>(),
            14 => this.Set<LogRay14>(),
            15 => this.Set<LogRay15>(),
            16 => this.Set<LogRay16>(),
            17 => this.Set<LogRay17>(),
            18 => this.Set<LogRay18>(),
            19 => this.Set<LogRay19>(),
            20 => this.Set<LogRay20>(),
            21 => this.Set<LogRay21>(),
            22 => this.Set<LogRay22>(),
            23 => this.Set<LogRay23>(),
            24 => this.Set<LogRay24>(),
            _ => null
        };
    /// <summary>Entries of one logging slot; null for a slot out of range.</summary>
    public IQueryable<LogEntry>? GetLogEntries(int slot) =>
        slot switch
        {
            0 => this.Set<LogEntry0>(),
            1 => this.Set<LogEntry1>(),
            2 => this.Set<LogEntry2>(),
            3 => this.Set<LogEntry3>(),
            4 => this.Set<LogEntry4>(),
            5 => this.Set<LogEntry5>(),
            6 => this.Set<LogEntry6>(),
            7 => this.Set<LogEntry7>(),
            8 => this.Set<LogEntry8>(),
            9 => this.Set<LogEntry9>(),
            10 => this.Set<LogEntry10>(),
            11 => this.Set<LogEntry11>(),
            12 => this.Set<LogEntry12>(),
            13 => this.Set<LogEntry13>(),
            14 => this.Set<LogEntry14>(),
            15 => this.Set<LogEntry15>(),
            16 => this.Set<LogEntry16>(),
            17 => this.Set<LogEntry17>(),
            18 => this.Set<LogEntry18>(),
            19 => this.Set<LogEntry19>(),
            20 => this.Set<LogEntry20>(),
            21 => this.Set<LogEntry21>(),
            22 => this.Set<LogEntry22>(),
            23 => this.Set<LogEntry23>(),
            24 => this.Set<LogEntry24>(),
            _ => null
        };
    /// <summary>Entry properties of one logging slot; null for a slot out of range.</summary>
    public IQueryable<LogEntryProperty>? GetLogEntriesProperties(int slot) =>
        slot switch
        {
            0 => this.Set<LogEntryProperty0>(),
            1 => this.Set<LogEntryProperty1>(),
            2 => this.Set<LogEntryProperty2>(),
            3 => this.Set<LogEntryProperty3>(),
            4 => this.Set<LogEntryProperty4>(),
            5 => this.Set<LogEntryProperty5>(),
            6 => this.Set<LogEntryProperty6>(),
            7 => this.Set<LogEntryProperty7>(),
            8 => this.Set<LogEntryProperty8>(),
            9 => this.Set<LogEntryProperty9>(),
            10 => this.Set<LogEntryProperty10>(),
            11 => this.Set<LogEntryProperty11>(),
            12 => this.Set<LogEntryProperty12>(),
            13 => this.Set<LogEntryProperty13>(),
            14 => this.Set<LogEntryProperty14>(),
            15 => this.Set<LogEntryProperty15>(),
            16 => this.Set<LogEntryProperty16>(),
            17 => this.Set<LogEntryProperty17>(),
            18 => this.Set<LogEntryProperty18>(),
            19 => this.Set<LogEntryProperty19>(),
            20 => this.Set<LogEntryProperty20>(),
            21 => this.Set<LogEntryProperty21>(),
            22 => this.Set<LogEntryProperty22>(),
            23 => this.Set<LogEntryProperty23>(),
            24 => this.Set<LogEntryProperty24>(),
            _ => null
        };
    /// <summary>The CLR type of the LogRay set of one logging slot; null for a slot out of range.</summary>
    public static Type? GetLogRayType(int slot) =>
        slot switch
        {
            0 => typeof(LogRay0),
            1 => typeof(LogRay1),
            2 => typeof(LogRay2),
            3 => typeof(LogRay3),
            4 => typeof(LogRay4),
            5 => typeof(LogRay5),
            6 => typeof(LogRay6),
            7 => typeof(LogRay7),
            8 => typeof(LogRay8),
            9 => typeof(LogRay9),
            10 => typeof(LogRay10),
            11 => typeof(LogRay11),
            12 => typeof(LogRay12),
            13 => typeof(LogRay13),
            14 => typeof(LogRay14),
            15 => typeof(LogRay15),
            16 => typeof(LogRay16),
            17 => typeof(LogRay17),
            18 => typeof(LogRay18),
            19 => typeof(LogRay19),
            20 => typeof(LogRay20),
            21 => typeof(LogRay21),
            22 => typeof(LogRay22),
            23 => typeof(LogRay23),
            24 => typeof(LogRay24),
            _ => null
        };
    /// <summary>The CLR type of the LogEntry set of one logging slot; null for a slot out of range.</summary>
    public static Type? GetLogEntryType(int slot) =>
        slot switch
        {
            0 => typeof(LogEntry0),
            1 => typeof(LogEntry1),
            2 => typeof(LogEntry2),
            3 => typeof(LogEntry3),
            4 => typeof(LogEntry4),
            5 => typeof(LogEntry5),
            6 => typeof(LogEntry6),
            7 => typeof(LogEntry7),
            8 => typeof(LogEntry8),
            9 => typeof(LogEntry9),
            10 => typeof(LogEntry10),
            11 => typeof(LogEntry11),
            12 => typeof(LogEntry12),
            13 => typeof(LogEntry13),
            14 => typeof(LogEntry14),
            15 => typeof(LogEntry15),
            16 => typeof(LogEntry16),
            17 => typeof(LogEntry17),
            18 => typeof(LogEntry18),
            19 => typeof(LogEntry19),
            20 => typeof(LogEntry20),
            21 => typeof(LogEntry21),
            22 => typeof(LogEntry22),
            23 => typeof(LogEntry23),
            24 => typeof(LogEntry24),
            _ => null
        };
    /// <summary>The CLR type of the LogEntryProperty set of one logging slot; null for a slot out of range.</summary>
    public static Type? GetLogEntryPropertyType(int slot) =>
        slot switch
        {
            0 => typeof(LogEntryProperty0),
            1 => typeof(LogEntryProperty1),
            2 => typeof(LogEntryProperty2),
            3 => typeof(LogEntryProperty3),
            4 => typeof(LogEntryProperty4),
            5 => typeof(LogEntryProperty5),
            6 => typeof(LogEntryProperty6),
            7 => typeof(LogEntryProperty7),
            8 => typeof(LogEntryProperty8),
            9 => typeof(LogEntryProperty9),
            10 => typeof(LogEntryProperty10),
            11 => typeof(LogEntryProperty11),
            12 => typeof(LogEntryProperty12),
            13 => typeof(LogEntryProperty13),
            14 => typeof(LogEntryProperty14),
            15 => typeof(LogEntryProperty15),
            16 => typeof(LogEntryProperty16),
            17 => typeof(LogEntryProperty17),
            18 => typeof(LogEntryProperty18),
            19 => typeof(LogEntryProperty19),
            20 => typeof(LogEntryProperty20),
            21 => typeof(LogEntryProperty21),
            22 => typeof(LogEntryProperty22),
            23 => typeof(LogEntryProperty23),
            24 => typeof(LogEntryProperty24),
            _ => null
        };
}
