/*
 * Ray of family 24 that holds collections of LogEntry24 and LogEntryProperty24 records, matching
 * the Ray and LogRay references on those types.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogRay24 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry24> LogEntries { get; set; }



    public ICollection<LogEntryProperty24> LogEntryProperties { get; set; }



    #endregion
}
