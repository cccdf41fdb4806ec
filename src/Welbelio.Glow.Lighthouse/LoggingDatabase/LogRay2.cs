using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-2 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay2 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry2> LogEntries { get; set; }



    public ICollection<LogEntryProperty2> LogEntryProperties { get; set; }



    #endregion
}
