using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-1 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay1 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry1> LogEntries { get; set; }



    public ICollection<LogEntryProperty1> LogEntryProperties { get; set; }



    #endregion
}
