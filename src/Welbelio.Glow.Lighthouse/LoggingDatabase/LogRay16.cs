/*
 * Ray of family 16 that holds collections of LogEntry16 and LogEntryProperty16 records, matching
 * the Ray and LogRay references on those types.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogRay16 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry16> LogEntries { get; set; }



    public ICollection<LogEntryProperty16> LogEntryProperties { get; set; }



    #endregion
}
