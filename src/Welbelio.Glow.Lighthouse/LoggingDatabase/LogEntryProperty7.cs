using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 7; its entry and ray are set 7 too.
/// </summary>
public sealed class LogEntryProperty7 : LogEntryProperty
{
    #region navigation properties

    public LogEntry7 LogEntry { get; set; }



    public LogRay7 LogRay { get; set; }



    #endregion
}
