/*
 * Property record of family 16 that references its LogEntry16 and a LogRay16;
 * LogEntry16.PropertiesSet only accepts elements of this type.
 */
using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntryProperty16 : LogEntryProperty
{
    #region navigation properties

    public LogEntry16 LogEntry { get; set; }



    public LogRay16 LogRay { get; set; }



    #endregion
}
