using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-4 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay4 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry4> LogEntries { get; set; }



    public ICollection<LogEntryProperty4> LogEntryProperties { get; set; }



    #endregion
}
