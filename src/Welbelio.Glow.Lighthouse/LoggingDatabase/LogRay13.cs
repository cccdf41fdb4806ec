using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-13 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay13 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry13> LogEntries { get; set; }



    public ICollection<LogEntryProperty13> LogEntryProperties { get; set; }



    #endregion
}
