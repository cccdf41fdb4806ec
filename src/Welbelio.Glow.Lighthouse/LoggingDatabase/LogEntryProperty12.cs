using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 12; its entry and ray are set 12 too.
/// </summary>
public sealed class LogEntryProperty12 : LogEntryProperty
{
    #region navigation properties

    public LogEntry12 LogEntry { get; set; }



    public LogRay12 LogRay { get; set; }



    #endregion
}
