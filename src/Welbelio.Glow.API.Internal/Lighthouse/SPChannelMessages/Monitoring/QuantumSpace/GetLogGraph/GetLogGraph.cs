/*
 * MessagePack shapes for a log count graph. A request names a quantum space, a flag set, a count
 * and a service name. The response returns an array of GraphDataDesc structs, each holding one
 * timestamp and its information, warning and error counts.
 */
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal;
using System;
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetLogGraph;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[Key("QuantumSpace")]
	public long QuantumSpace { get; set; }
	[Key("Flags")]
	public eFlags Flags { get; set; }
	/// <summary>
	/// An int with no range check in this type, so the receiver gets whatever value is set,
	/// including zero or negative values.
	/// </summary>
	[Key("Count")]
	public int Count { get; set; }
	[Key("ServiceName")]
	public string ServiceName { get; set; } = null!;

	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags
	{
		None = 0
	}
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }
	[Key("Message")]
	public string Message { get; set; } = null!;
	/// <summary>
	/// The elements are structs and can't be null individually, but the array itself stays null
	/// unless assigned.
	/// </summary>
	[Key("GraphData")]
	public GraphDataDesc[] GraphData { get; set; } = null!;

	/// <summary>
	/// A nested struct with its own MessagePackObject attribute and string keys, so each element
	/// serializes as a small map.
	/// </summary>
	[MessagePackObject]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct GraphDataDesc
	{
		[Key("Timestamp")]
		public DateTime Timestamp { get; set; }
		[Key("Information")]
		public int Information { get; set; }
		[Key("Warnings")]
		public int Warnings { get; set; }
		[Key("Errors")]
		public int Errors { get; set; }
	}
}
