using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 8; its entry and ray are set 8 too.
/// </summary>
public sealed class LogEntryProperty8 : LogEntryProperty
{
    #region navigation properties

    public LogEntry8 LogEntry { get; set; }



    public LogRay8 LogRay { get; set; }



    #endregion
}
