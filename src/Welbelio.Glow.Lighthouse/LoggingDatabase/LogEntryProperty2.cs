using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Property row of set 2; its entry and ray are set 2 too.
/// </summary>
public sealed class LogEntryProperty2 : LogEntryProperty
{
    #region navigation properties

    public LogEntry2 LogEntry { get; set; }



    public LogRay2 LogRay { get; set; }



    #endregion
}
