using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 10; its entry and ray are set 10 too.
/// </summary>
public sealed class LogEntryProperty10 : LogEntryProperty
{
    #region navigation properties

    public LogEntry10 LogEntry { get; set; }



    public LogRay10 LogRay { get; set; }



    #endregion
}
