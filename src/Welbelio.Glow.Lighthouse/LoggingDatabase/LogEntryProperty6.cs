using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 6; its entry and ray are set 6 too.
/// </summary>
public sealed class LogEntryProperty6 : LogEntryProperty
{
    #region navigation properties

    public LogEntry6 LogEntry { get; set; }



    public LogRay6 LogRay { get; set; }



    #endregion
}
