using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-5 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay5 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry5> LogEntries { get; set; }



    public ICollection<LogEntryProperty5> LogEntryProperties { get; set; }



    #endregion
}
