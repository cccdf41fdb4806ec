/*
 * Ray of family 21 that holds collections of LogEntry21 and LogEntryProperty21 records, matching
 * the Ray and LogRay references on those types.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogRay21 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry21> LogEntries { get; set; }



    public ICollection<LogEntryProperty21> LogEntryProperties { get; set; }



    #endregion
}
