/*
 * Immutable value type with init-only properties holding a success flag, optional text, two
 * counts, optional queue names and an ExchangeMsgAck error code.
 */
using System.ComponentModel;
using System.Collections.Generic;

using Welbelio.Glow.Fiber;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Client;

[EditorBrowsable(EditorBrowsableState.Never)]
public readonly struct DeliveryInformation
{
	public bool IsSuccess { get; init; }
	public string? Message { get; init; }
	public int DeliveredToQueuesCount { get; init; }
	public int DeliveredToConsumerEstimationCount { get; init; }
	/// <summary>
	/// Nullable, so a default instance carries null here rather than an empty list; check before
	/// enumerating.
	/// </summary>
	public List<string>? DeliveredToQueues { get; init; }
	public ExchangeMsgAck.ErrorCodes ErrorCode { get; init; }
}
