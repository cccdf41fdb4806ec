using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-7 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay7 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry7> LogEntries { get; set; }



    public ICollection<LogEntryProperty7> LogEntryProperties { get; set; }



    #endregion
}
