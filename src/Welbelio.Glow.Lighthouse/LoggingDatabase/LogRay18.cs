/*
 * Ray of family 18 that holds collections of LogEntry18 and LogEntryProperty18 records, matching
 * the Ray and LogRay references on those types.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogRay18 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry18> LogEntries { get; set; }



    public ICollection<LogEntryProperty18> LogEntryProperties { get; set; }



    #endregion
}
