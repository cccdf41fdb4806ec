/*
 * Property record of family 20 that references its LogEntry20 and a LogRay20;
 * LogEntry20.PropertiesSet only accepts elements of this type.
 */
using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntryProperty20 : LogEntryProperty
{
    #region navigation properties

    public LogEntry20 LogEntry { get; set; }



    public LogRay20 LogRay { get; set; }



    #endregion
}
