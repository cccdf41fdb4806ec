/*
 * Answers a ServicePing with a success flag and a byte-backed error code under string keys. Its
 * error codes extend the Ping set with three validation failures.
 */
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.SPChannel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServicePing;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : Welbelio.Glow.SDK.Fiber.FiberMsg
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum ErrorCodes : byte
	{
		/// <summary>
		/// Zero, so a new Response carries NONE until set; values 3 to 5 exist only in this reply.
		/// </summary>
		NONE = 0,
		Unknown = 1,
		NotFound = 2,
		InvalidSource = 3,
		InvalidQuantumSpace = 4,
		InvalidServiceName = 5
	}

	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }

	[Key("ErrorCode")]
	public ErrorCodes ErrorCode { get; set; }
}
