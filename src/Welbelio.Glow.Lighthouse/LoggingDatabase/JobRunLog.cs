/*
 * One row per job run, recording the job, an optional space and user, the start as both ticks and
 * a DateTime, a duration, and the result code, message, data and exception text.
 */
using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public class JobRunLog
{

    // Table constants
    public const int MaxLength_ResultMessage = 2048;
    /// <summary>
    /// Shared by ResultData and ResultException; ResultMessage has its own 2048 cap.
    /// </summary>
    public const int MaxLength_Data = 16384;

    [Key, System.Text.Json.Serialization.JsonIgnore]
    public long Id { get; set; }

    public long JobId { get; set; }
    public long? QuantumSpaceId { get; set; }

    public long? UserId { get; set; }

    public long StartedTicks { get; set; }
    public DateTime Started { get; set; }
    public int Duration { get; set; }

    public int ResultCode { get; set; }
    [MaxLength(MaxLength_ResultMessage)]
    public string? ResultMessage { get; set; }
    [MaxLength(MaxLength_Data)]
    public string? ResultData { get; set; }
    [MaxLength(MaxLength_Data)]
    public string? ResultException { get; set; }
}
