using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 14; its entry and ray are set 14 too.
/// </summary>
public sealed class LogEntryProperty14 : LogEntryProperty
{
    #region navigation properties

    public LogEntry14 LogEntry { get; set; }



    public LogRay14 LogRay { get; set; }



    #endregion
}
