using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 5; its entry and ray are set 5 too.
/// </summary>
public sealed class LogEntryProperty5 : LogEntryProperty
{
    #region navigation properties

    public LogEntry5 LogEntry { get; set; }



    public LogRay5 LogRay { get; set; }



    #endregion
}
