/*
 * Property record of family 18 that references its LogEntry18 and a LogRay18;
 * LogEntry18.PropertiesSet only accepts elements of this type.
 */
using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntryProperty18 : LogEntryProperty
{
    #region navigation properties

    public LogEntry18 LogEntry { get; set; }



    public LogRay18 LogRay { get; set; }



    #endregion
}
