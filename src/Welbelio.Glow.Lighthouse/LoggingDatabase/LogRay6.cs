using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-6 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay6 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry6> LogEntries { get; set; }



    public ICollection<LogEntryProperty6> LogEntryProperties { get; set; }



    #endregion
}
