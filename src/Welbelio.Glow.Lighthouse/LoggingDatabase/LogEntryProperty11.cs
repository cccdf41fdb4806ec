using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 11; its entry and ray are set 11 too.
/// </summary>
public sealed class LogEntryProperty11 : LogEntryProperty
{
    #region navigation properties

    public LogEntry11 LogEntry { get; set; }



    public LogRay11 LogRay { get; set; }



    #endregion
}
