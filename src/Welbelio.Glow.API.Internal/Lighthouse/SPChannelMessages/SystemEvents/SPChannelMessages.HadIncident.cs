/*
 * Describes an incident as a MessagePack object keyed by property-name strings. It holds the
 * incident's id, type, flags and category, an optional qSpace link, its title and description, and
 * the service name.
 */
#nullable enable

using System.ComponentModel;

using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.SystemEvents;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class HadIncident : SafeType
{
    [global::MessagePack.Key("IncidentId")]
    public long IncidentId { get; set; }

    [global::MessagePack.Key("IncidentType")]
    public IncidentTypes IncidentType { get; set; }

    [global::MessagePack.Key("IncidentFlags")]
    public PhotonFlags IncidentFlags { get; set; }

    [global::MessagePack.Key("Category")]
    public string Category { get; set; } = default!;

    /// <summary>
    /// The key string has to match the peer's exactly, including the lowercase q. The nullable type
    /// lets the id be sent as nil, while qSpaceName is typed as a non-nullable string.
    /// </summary>
    [global::MessagePack.Key("qSpaceId")]
    public long? qSpaceId { get; set; } = default!;

    [global::MessagePack.Key("qSpaceName")]
    public string qSpaceName { get; set; } = default!;

    [global::MessagePack.Key("Title")]
    public string Title { get; set; } = default!;

    [global::MessagePack.Key("Description")]
    public string Description { get; set; } = default!;

    [global::MessagePack.Key("ServiceName")]
    public string ServiceName { get; set; } = default!;

}
