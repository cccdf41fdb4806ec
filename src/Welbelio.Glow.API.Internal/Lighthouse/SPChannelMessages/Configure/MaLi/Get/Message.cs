/*
 * Defines the get exchange for the MaLi settings: an empty request, and a response that pairs the
 * shared status fields with an enabled switch and four optional float settings. String keys make
 * MessagePack write maps, so the key text must match the peer, not the property order.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.MaLi.Get;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : SafeType
{
	public Request() { }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Response : SafeType
{
	[Key( "IsSuccess" )]
	public bool IsSuccess { get; set; }

	[Key( "IsPermissionDenied" )]
	public bool IsPermissionDenied { get; set; }

	[Key( "Message" )]
	public string? Message { get; set; }

	[Key( "IsEnabled" )]
	public bool IsEnabled { get; set; }

	/// <summary>
	/// Nullable, so a response can omit a value; the key text is shared with the Update request.
	/// </summary>
	[Key( "MaLi_AnomalyDetector_CPU_Threshold" )]
	public float? MaLi_AnomalyDetector_CPU_Threshold { get; set; }

	[Key( "MaLi_AnomalyDetector_CPU_Sensitivity" )]
	public float? MaLi_AnomalyDetector_CPU_Sensitivity { get; set; }

	[Key( "MaLi_AnomalyDetector_Memory_Threshold" )]
	public float? MaLi_AnomalyDetector_Memory_Threshold { get; set; }

	[Key( "MaLi_AnomalyDetector_Memory_Sensitivity" )]
	public float? MaLi_AnomalyDetector_Memory_Sensitivity { get; set; }
}
