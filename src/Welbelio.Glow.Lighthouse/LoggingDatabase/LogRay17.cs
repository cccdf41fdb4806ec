/*
 * Ray of family 17 that holds collections of LogEntry17 and LogEntryProperty17 records, matching
 * the Ray and LogRay references on those types.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogRay17 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry17> LogEntries { get; set; }



    public ICollection<LogEntryProperty17> LogEntryProperties { get; set; }



    #endregion
}
