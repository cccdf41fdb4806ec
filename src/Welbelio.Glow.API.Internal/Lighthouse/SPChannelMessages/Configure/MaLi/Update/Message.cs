/*
 * Defines the update exchange for the MaLi settings: a request with the same four nullable float
 * keys the Get response returns, and a response holding only status fields.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.MaLi.Update;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public class Request : SafeType
{
	/// <summary>
	/// Key strings must stay identical to the Get response so values read there can be sent back
	/// unchanged.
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
}
