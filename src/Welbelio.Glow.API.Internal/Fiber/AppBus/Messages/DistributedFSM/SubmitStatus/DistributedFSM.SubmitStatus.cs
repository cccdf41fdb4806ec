/*
 * Request reporting progress on one running state, named by queue, scope, machine Guid and Int64
 * state id, with a percentage and a status text. The response returns only a success flag. Integer
 * keys fix the field order.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitStatus
{
	using System;
    using System.ComponentModel;
    using Welbelio.Glow.SDK;
    using Welbelio.Glow.SDK.Fiber;
    using SDK;

    using MessagePack;


	/*--------------------------------------------------------------------------------------------*/


	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Request : FiberMsg
	{
		/// <summary>
		/// Names a Queue as RequestJob does, whereas SubmitResult names a Bucket.
		/// </summary>
		[Key(0)][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))] public string            Queue { get; set; }
		[Key(1)]                                                                                            public GlowAppScope      Scope { get; set; }
		[Key(2)]                                                                                            public Guid              FsmId { get; set; }
		[Key(3)]                                                                                            public long              StateId { get; set; }
		/// <summary>
		/// A plain int with no range check in this type, so values outside 0 to 100 pass through
		/// unchanged.
		/// </summary>
		[Key(4)]                                                                                            public int               ProgressPercentage { get; set; }
		[Key(5)]                                                                                            public string            Status { get; set; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Response : FiberMsg
	{
		[Key(0)]   public bool     IsSuccess { get; set; }
	}
}
