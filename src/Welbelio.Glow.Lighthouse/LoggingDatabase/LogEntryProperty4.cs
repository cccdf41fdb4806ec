using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 4; its entry and ray are set 4 too.
/// </summary>
public sealed class LogEntryProperty4 : LogEntryProperty
{
    #region navigation properties

    public LogEntry4 LogEntry { get; set; }



    public LogRay4 LogRay { get; set; }



    #endregion
}
