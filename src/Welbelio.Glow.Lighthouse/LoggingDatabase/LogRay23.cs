/*
 * Ray of family 23 that holds collections of LogEntry23 and LogEntryProperty23 records, matching
 * the Ray and LogRay references on those types.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogRay23 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry23> LogEntries { get; set; }



    public ICollection<LogEntryProperty23> LogEntryProperties { get; set; }



    #endregion
}
