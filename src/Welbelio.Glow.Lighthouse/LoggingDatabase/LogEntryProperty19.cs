/*
 * Property record of family 19 that references its LogEntry19 and a LogRay19;
 * LogEntry19.PropertiesSet only accepts elements of this type.
 */
using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntryProperty19 : LogEntryProperty
{
    #region navigation properties

    public LogEntry19 LogEntry { get; set; }



    public LogRay19 LogRay { get; set; }



    #endregion
}
