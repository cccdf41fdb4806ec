using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 9; its entry and ray are set 9 too.
/// </summary>
public sealed class LogEntryProperty9 : LogEntryProperty
{
    #region navigation properties

    public LogEntry9 LogEntry { get; set; }



    public LogRay9 LogRay { get; set; }



    #endregion
}
