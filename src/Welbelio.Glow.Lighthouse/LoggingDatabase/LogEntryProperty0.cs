using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 0; its entry and ray are set 0 too.
/// </summary>
public sealed class LogEntryProperty0 : LogEntryProperty
{
    #region navigation properties

    public LogEntry0 LogEntry { get; set; }



    public LogRay0 LogRay { get; set; }



    #endregion
}
