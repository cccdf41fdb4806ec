/*
 * Abstract row for one ray, holding its RayId string, timestamp, level, client, source IP, flags,
 * orphan marker, deployment and entry count. Most of its text (tag, user id, name and email,
 * protocol, resource, exit result, three route lookups) lives in shared string rows. Each of these
 * is referenced by a nullable int id paired by name with a navigation. LogEntries and
 * LogEntryProperties are not mapped and stay null unless code fills them.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public abstract class LogRay
{
    // Table constants
    public const int MaxLength_SourceIP = 64;
    public const int MaxLength_RouteLookup = 1024;

    [Key, System.Text.Json.Serialization.JsonIgnore]
    public long Id { get; set; }

    [MaxLength(32)]
    public string RayId { get; set; } = null!;
    public long TimestampTicks { get; set; }
    /// <summary>
    /// Stored as a single byte, unlike LogEntry.LogLevel, which uses the LogLevel enum.
    /// </summary>
    public byte LogLevel { get; set; }

    [MaxLength(512)]
    public string? ClientId { get; set; }

    [MaxLength(MaxLength_SourceIP)]
    public string? SourceIP { get; set; }



    [JsonConverter(typeof(JsonStringEnumConverter))]
    public RayLogFlags Flags { get; set; }
    public bool IsOrphan { get; set; }

    public long DeploymentId { get; set; }

    /// <summary>
    /// A stored count; nothing here ties it to LogEntries, which is not mapped.
    /// </summary>
    public int LogEntriesCount { get; set; }

    #region Tags
    public int? TagId { get; set; }
    #endregion

    #region App
    /// <summary>
    /// All three ids point to StringsAppData rows, matching the App_ navigations below.
    /// </summary>
    public int? App_UserIdId { get; set; }
    public int? App_UserNameId { get; set; }
    public int? App_UserEmailId { get; set; }
    #endregion
    #region Entry
    public int? Entry_ProtocolId { get; set; }
    public int? Entry_ResourceId { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public Methods2 Entry_Method { get; set; }
    #endregion

    #region Exit
    /// <summary>
    /// The result code is required, while Exit_ResultId optionally points at a StringsExitResult
    /// text.
    /// </summary>
    public int Exit_ResultCode { get; set; }
    public int? Exit_ResultId { get; set; }

    public uint Exit_ProcessingDuration { get; set; }
    public uint Exit_TotalDuration { get; set; }
    #endregion
    #region RouteLookup
    /// <summary>
    /// All three ids point to StringsRouteLookup rows, each in its own slot.
    /// </summary>
    public int? RouteLookup1Id { get; set; }
    public int? RouteLookup2Id { get; set; }
    public int? RouteLookup3Id { get; set; }
    #endregion


    #region Navigation Properties
    public StringsTag? Tag { get; set; }
    public StringsAppData? App_UserId { get; set; }
    public StringsAppData? App_UserName { get; set; }
    public StringsAppData? App_UserEmail { get; set; }
    public StringsEntryProtocol? Entry_Protocol { get; set; }
    public StringsEntryResource? Entry_Resource { get; set; }
    public StringsExitResult? Exit_Result { get; set; }
    public StringsRouteLookup? RouteLookup1 { get; set; }
    public StringsRouteLookup? RouteLookup2 { get; set; }
    public StringsRouteLookup? RouteLookup3 { get; set; }
    #endregion //Navigation Properties

    /// <summary>
    /// Not mapped, so loading a ray never fills these; they are null until code sets them.
    /// </summary>
    [NotMapped]
    public ICollection<LogEntry>? LogEntries { get; set; }

    [NotMapped]
    public ICollection<LogEntryProperty>? LogEntryProperties { get; set; }
}
