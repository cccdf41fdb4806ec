/*
 * Ray of family 22 that holds collections of LogEntry22 and LogEntryProperty22 records, matching
 * the Ray and LogRay references on those types.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogRay22 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry22> LogEntries { get; set; }



    public ICollection<LogEntryProperty22> LogEntryProperties { get; set; }



    #endregion
}
