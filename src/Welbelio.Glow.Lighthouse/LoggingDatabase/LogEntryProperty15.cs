/*
 * Property record of family 15 that holds references to a LogEntry15 and a LogRay15, so it is tied
 * to one family only.
 */
using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntryProperty15 : LogEntryProperty
{
    #region navigation properties

    public LogEntry15 LogEntry { get; set; }



    public LogRay15 LogRay { get; set; }



    #endregion
}
