using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Groups set-10 entries and their properties; rows from other sets cannot attach.
/// </summary>
public sealed class LogRay10 : LogRay
{
    #region navigation properties

    public ICollection<LogEntry10> LogEntries { get; set; }



    public ICollection<LogEntryProperty10> LogEntryProperties { get; set; }



    #endregion
}
