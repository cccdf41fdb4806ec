using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-9 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay9 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry9> LogEntries { get; set; }



    public ICollection<LogEntryProperty9> LogEntryProperties { get; set; }



    #endregion
}
