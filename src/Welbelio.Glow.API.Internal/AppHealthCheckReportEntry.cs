/*
 * MessagePack-serializable record of one health check result; string keys name each member in the
 * payload, and the exception and extra data travel as plain strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public class AppHealthCheckReportEntry
{
    [Key("Name")]
    public string Name { get; set; }
    [Key("Description")]
    public string Description { get; set; }
    [Key("Health")]
    public float Health { get; set; }
    [Key("Duration")]
    public TimeSpan Duration { get; set; }
    [Key("Tags")]
    public HashSet<string> Tags { get; set; }
    [Key("Exception")]
    public string Exception { get; set; }
    [Key("Data")]
    public string Data { get; set; }
}
