using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 3; its entry and ray are set 3 too.
/// </summary>
public sealed class LogEntryProperty3 : LogEntryProperty
{
    #region navigation properties

    public LogEntry3 LogEntry { get; set; }



    public LogRay3 LogRay { get; set; }



    #endregion
}
