/*
 * Property record of family 24 that references its LogEntry24 and a LogRay24;
 * LogEntry24.PropertiesSet only accepts elements of this type.
 */
using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntryProperty24 : LogEntryProperty
{
    #region navigation properties

    public LogEntry24 LogEntry { get; set; }



    public LogRay24 LogRay { get; set; }



    #endregion
}
