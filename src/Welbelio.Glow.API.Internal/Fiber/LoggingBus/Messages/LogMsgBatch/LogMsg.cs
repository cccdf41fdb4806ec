/*
 * Describes one log entry inside a log batch: identity and tags, category, scope, level, event id,
 * message, structured properties, state, exception text, app user fields, and optional entry and
 * exit details. Every member uses an integer key, so MessagePack writes each entry, and each
 * nested descriptor struct, as a positional array; key numbers must not change or be reused. Most
 * text fields go through the interning formatter, so repeated values such as category or module
 * names share one string instance after deserialization. Reset clears every property so one
 * instance can be refilled for another entry.
 */
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class LogMsg
{
    [Key(0)] public PhotonId PhotonId { get; set; }

    [Key(1)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? RayTag { get; set; }

    [Key(2)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? ModuleName { get; set; }

    [Key(3)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? ActionName { get; set; }

    [Key(4)] public LogEntryFlags Flags { get; set; }

    [Key(5)] public long TimestampTicks { get; set; }

    [Key(6)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string Category { get; set; }


    /// <summary>
    /// The descriptor structs are value types, so Scope and EventId always hold a value; an unset
    /// one has all-zero numbers and a null string.
    /// </summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct ScopeDescriptor
    {
        [Key(0)] public uint Id { get; set; }
        [Key(1)] public uint ParentId { get; set; }

        [Key(2)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Value { get; set; }
    }

    [Key(7)] public ScopeDescriptor Scope { get; set; }


    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct EventIdDescriptor
    {
        [Key(0)] public int Id { get; set; }

        [Key(1)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Name { get; set; }
    }

    /// <summary>
    /// The level uses the Microsoft.Extensions.Logging enum, so its numeric value is what goes on
    /// the wire.
    /// </summary>
    [Key(8)] public Microsoft.Extensions.Logging.LogLevel LogLevel { get; set; }

    [Key(9)] public EventIdDescriptor EventId { get; set; }

    [Key(10)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? Message { get; set; }


    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct LogProperty
    {
        [Key(0)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Key { get; set; }

        [Key(1)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Value { get; set; }
    }

    /// <summary>
    /// Properties is nullable, and a null array and an empty one serialize differently: as nil
    /// versus an empty array.
    /// </summary>
    [Key(11)] public LogProperty[]? Properties { get; set; }

    [Key(12)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? State { get; set; }

    [Key(13)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? StateType { get; set; }

    [Key(14)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? Exception { get; set; }

    [Key(15)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? ExceptionType { get; set; }


    [Key(16)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? App_UserId { get; set; }

    [Key(17)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? App_UserName { get; set; }

    [Key(18)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? App_UserEmail { get; set; }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct EntryInfoDescriptor
    {
        [Key(0)] public long TimestampTicks { get; set; }

        [Key(1)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Protocol { get; set; }

        [Key(2)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Resource { get; set; }

        [Key(3)] public Methods Method { get; set; }

        [Key(4)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string RemoteIP { get; set; }

        [Key(5)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string ClientId { get; set; }

        /// <summary>
        /// OperationId is the only string in this struct that does not use the interning formatter.
        /// </summary>
        [Key(6)] public string OperationId { get; set; }
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct ExitInfoDescriptor
    {
        [Key(0)] public int ResultCode { get; set; }

        [Key(1)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Result { get; set; }

        [Key(2)] public uint ProcessingDuration { get; set; }

        [Key(3)] public uint TotalDuration { get; set; }
    }

    /// <summary>
    /// Keys jump from 18 to 20. In array layout MessagePack fills the unused index 19 with nil, so
    /// these two properties sit at positions 20 and 21.
    /// </summary>
    [Key(20)] public EntryInfoDescriptor? EntryInfo { get; set; }

    /// <summary>
    /// EntryInfo and ExitInfo are both nullable structs, so an entry without these details
    /// serializes them as nil.
    /// </summary>
    [Key(21)] public ExitInfoDescriptor? ExitInfo { get; set; }

    /// <summary>
    /// Sets every property back to its default. Any property added to LogMsg needs a matching line
    /// here, or its value carries over into the next use of the instance.
    /// </summary>
    public void Reset()
    {
        PhotonId = default;
        RayTag = null!;
        ModuleName = null!;
        ActionName = null!;
        Flags = LogEntryFlags.None;
        TimestampTicks = 0;
        Category = null!;
        Scope = default;
        // Trace is the zero member of LogLevel, so this matches default(LogLevel).
        LogLevel = Microsoft.Extensions.Logging.LogLevel.Trace;
        EventId = default;
        Message = null!;
        Properties = null!;
        State = null!;
        StateType = null!;
        Exception = null!;
        ExceptionType = null!;
        // Assigning default to these nullable structs clears them to null rather than to an empty
        // struct.
        EntryInfo = default;
        ExitInfo = default;
        App_UserId = null!;
        App_UserName = null!;
        App_UserEmail = null!;
    }
}
