/*
 * Property record of family 22 that references its LogEntry22 and a LogRay22;
 * LogEntry22.PropertiesSet only accepts elements of this type.
 */
using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntryProperty22 : LogEntryProperty
{
    #region navigation properties

    public LogEntry22 LogEntry { get; set; }



    public LogRay22 LogRay { get; set; }



    #endregion
}
