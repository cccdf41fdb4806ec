/*
 * Property record of family 23 that references its LogEntry23 and a LogRay23;
 * LogEntry23.PropertiesSet only accepts elements of this type.
 */
using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntryProperty23 : LogEntryProperty
{
    #region navigation properties

    public LogEntry23 LogEntry { get; set; }



    public LogRay23 LogRay { get; set; }



    #endregion
}
