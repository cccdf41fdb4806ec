using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-12 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay12 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry12> LogEntries { get; set; }



    public ICollection<LogEntryProperty12> LogEntryProperties { get; set; }



    #endregion
}
