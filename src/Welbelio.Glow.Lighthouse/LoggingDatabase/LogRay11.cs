using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-11 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay11 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry11> LogEntries { get; set; }



    public ICollection<LogEntryProperty11> LogEntryProperties { get; set; }



    #endregion
}
