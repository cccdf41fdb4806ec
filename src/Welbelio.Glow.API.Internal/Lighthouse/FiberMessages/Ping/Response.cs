/*
 * Answers a Ping with a success flag and a byte-backed error code. Its string keys make it a map,
 * unlike the integer-keyed request.
 */
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.SPChannel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : Welbelio.Glow.SDK.Fiber.FiberMsg
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum ErrorCodes : byte
	{
		/// <summary>
		/// Zero, so a new Response reports NONE until ErrorCode is set.
		/// </summary>
		NONE = 0,
		Unknown = 1,
		NotFound = 2
	}

	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }

	[Key("ErrorCode")]
	public ErrorCodes ErrorCode { get; set; }
}
