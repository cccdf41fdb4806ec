using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 1; its entry and ray are set 1 too.
/// </summary>
public sealed class LogEntryProperty1 : LogEntryProperty
{
    #region navigation properties

    public LogEntry1 LogEntry { get; set; }



    public LogRay1 LogRay { get; set; }



    #endregion
}
