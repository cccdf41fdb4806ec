using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 13; its entry and ray are set 13 too.
/// </summary>
public sealed class LogEntryProperty13 : LogEntryProperty
{
    #region navigation properties

    public LogEntry13 LogEntry { get; set; }



    public LogRay13 LogRay { get; set; }



    #endregion
}
