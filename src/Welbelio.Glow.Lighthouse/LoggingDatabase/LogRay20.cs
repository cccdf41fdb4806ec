/*
 * Ray of family 20 that holds collections of LogEntry20 and LogEntryProperty20 records, matching
 * the Ray and LogRay references on those types.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogRay20 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry20> LogEntries { get; set; }



    public ICollection<LogEntryProperty20> LogEntryProperties { get; set; }



    #endregion
}
