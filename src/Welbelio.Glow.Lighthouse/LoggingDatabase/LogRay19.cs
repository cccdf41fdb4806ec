/*
 * Ray of family 19 that holds collections of LogEntry19 and LogEntryProperty19 records, matching
 * the Ray and LogRay references on those types.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogRay19 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry19> LogEntries { get; set; }



    public ICollection<LogEntryProperty19> LogEntryProperties { get; set; }



    #endregion
}
