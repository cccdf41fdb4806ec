using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-14 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay14 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry14> LogEntries { get; set; }



    public ICollection<LogEntryProperty14> LogEntryProperties { get; set; }



    #endregion
}
