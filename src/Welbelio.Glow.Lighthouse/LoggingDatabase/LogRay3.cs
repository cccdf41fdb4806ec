using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-3 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay3 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry3> LogEntries { get; set; }



    public ICollection<LogEntryProperty3> LogEntryProperties { get; set; }



    #endregion
}
