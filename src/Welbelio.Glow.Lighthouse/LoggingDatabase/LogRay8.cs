using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-8 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay8 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry8> LogEntries { get; set; }



    public ICollection<LogEntryProperty8> LogEntryProperties { get; set; }



    #endregion
}
