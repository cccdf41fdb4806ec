/*
 * Abstract row for a single log event, tied to a ray through RayId and to a shared metadata row
 * through MetadataId. Its category, message, state, state type and exception texts are held as
 * nullable ids, each paired with a navigation to a string row. Per-entry properties go through the
 * abstract PropertiesGet and PropertiesSet. The Properties wrapper forwards to those two methods,
 * so how properties are stored is up to the derived class.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public abstract class LogEntry
{

    /// <summary>
    /// Abstract pair behind Properties; a derived type must implement both.
    /// </summary>
    public abstract ICollection<LogEntryProperty> PropertiesGet();
    public abstract void PropertiesSet(ICollection<LogEntryProperty> properties);

    // Table constants
    public const int MaxLength_ScopeValue = 512;
    /// <summary>
    /// OperationId and Scope_Value share the 512 cap; event names get 128.
    /// </summary>
    public const int MaxLength_EventName = 128;

    [Key, JsonIgnore]
    public long Id { get; set; }
    #region Denormalized data

    /// <summary>
    /// This is a long, while LogRay.RayId is a string of up to 32 characters; LogRay.Id is that
    /// type's long key.
    /// </summary>
    public long RayId { get; set; }
    public int MetadataId { get; set; }

    #endregion //Denormalized data


    [JsonConverter(typeof(JsonStringEnumConverter))]
    public LogEntryFlags Flags { get; set; }


    [MaxLength(MaxLength_ScopeValue)]
    public string? OperationId { get; set; }
    public long TimestampTicks { get; set; }

    public uint PhotonId_Nonce { get; set; }

    /// <summary>
    /// Uses the Microsoft.Extensions.Logging LogLevel enum, written to JSON by name.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public LogLevel LogLevel { get; set; }


    public uint Scope_Id { get; set; }
    public uint Scope_ParentId { get; set; }           // For nested lifetimes measuring duration
    [MaxLength(MaxLength_ScopeValue)]
    public string? Scope_Value { get; set; }

    public int Event_Id { get; set; }
    [MaxLength(MaxLength_EventName)]
    public string? Event_Name { get; set; }


    /// <summary>
    /// Each nullable id pairs by name with the navigation of the same stem below, so a null id
    /// leaves that navigation empty.
    /// </summary>
    public int? CategoryId { get; set; }
    public long? MessageId { get; set; }
    public long? StateId { get; set; }
    public int? StateTypeId { get; set; }
    public long? ExceptionId { get; set; }


    #region Navigation Properties
    /// <summary>
    /// Not nullable, so every entry is expected to have a metadata row.
    /// </summary>
    public LogEntryMetadata Metadata { get; set; } = null!;

    public StringsCategory? Category { get; set; }
    public StringsMessage? Message { get; set; }
    public StringsState? State { get; set; }
    public StringsStateType? StateType { get; set; }
    public StringsException? Exception { get; set; }
    #endregion //Navigation Properties

    /// <summary>
    /// Virtual and not mapped, so a derived type can override it and it has no column.
    /// </summary>
    [NotMapped]
    public virtual ICollection<LogEntryProperty>? TempPropertiesHelper { get; set; }

    /// <summary>
    /// Not mapped; each get or set runs the abstract methods, so no column backs it.
    /// </summary>
    [NotMapped]
    public ICollection<LogEntryProperty> Properties
    {
        get => PropertiesGet();
        set => PropertiesSet(value);
    }
}
