/*
 * Property record of family 21 that references its LogEntry21 and a LogRay21;
 * LogEntry21.PropertiesSet only accepts elements of this type.
 */
using Welbelio.Glow.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntryProperty21 : LogEntryProperty
{
    #region navigation properties

    public LogEntry21 LogEntry { get; set; }



    public LogRay21 LogRay { get; set; }



    #endregion
}
