/*
 * Holds what a receive handler returns: optional response bytes, their message type, a serializer
 * byte and a producer id. Json serializes an object and records its runtime type. Drop carries no
 * response, and Requeue carries QueueConsumer's marker bytes.
 */
using System;
using System.ComponentModel;

namespace Welbelio.Glow.Kaleidoscope.Client;

[EditorBrowsable(EditorBrowsableState.Never)]
public readonly struct RxHandlerResult(byte[]? Response, Type? MsgType, byte Serializer, string? ProducerId)
{
	public readonly byte[]? Response = Response;
	public readonly Type? MsgType = MsgType;
	public readonly byte Serializer = Serializer;
	public readonly string? ProducerId = ProducerId;

	/// <summary>
	/// The shorter constructors set the serializer to 0 and the producer id to null.
	/// </summary>
	public RxHandlerResult(byte[]? Response) : this(Response, null, 0, null) { }

	public RxHandlerResult(byte[]? Response, Type? MsgType) : this(Response, MsgType, 0, null) { }

	public static RxHandlerResult Json(object? data)
	{
		// Null data gives a null response and type, the same as Drop.
		return new RxHandlerResult(data?.ToJSON2(), data?.GetType(), 0, null);
	}

	public static readonly RxHandlerResult
		Drop = new((byte[]?)null),
		Requeue = new(QueueConsumer.RequeueRequest);
}
