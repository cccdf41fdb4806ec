/*
 * Property record of family 17 that references its LogEntry17 and a LogRay17;
 * LogEntry17.PropertiesSet only accepts elements of this type.
 */
using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntryProperty17 : LogEntryProperty
{
    #region navigation properties

    public LogEntry17 LogEntry { get; set; }



    public LogRay17 LogRay { get; set; }



    #endregion
}
