using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-15 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay15 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry15> LogEntries { get; set; }



    public ICollection<LogEntryProperty15> LogEntryProperties { get; set; }



    #endregion
}
