using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-0 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay0 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry0> LogEntries { get; set; }



    public ICollection<LogEntryProperty0> LogEntryProperties { get; set; }



    #endregion
}
