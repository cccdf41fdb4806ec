/*
 * Log entry of family 19 linked to a LogRay19, exposing its typed LogEntryProperty19 collection
 * through the untyped accessors of the LogEntry base.
 */
using Welbelio.Glow.Base;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public sealed class LogEntry19 : LogEntry
{
    #region navigation properties

    public LogRay19 Ray { get; set; }



    public ICollection<LogEntryProperty19> Properties { get; set; }
    /// <summary>
    /// Both accessors build a new list and pass null through, so editing the returned list leaves
    /// Properties unchanged. Setting throws if any element is not LogEntryProperty19.
    /// </summary>
    public override ICollection<LogEntryProperty> PropertiesGet() => this.Properties?.Cast<LogEntryProperty>()?.ToList();
    public override void PropertiesSet(ICollection<LogEntryProperty> properties) => Properties = properties?.Cast<LogEntryProperty19>()?.ToList();

    #endregion
}
