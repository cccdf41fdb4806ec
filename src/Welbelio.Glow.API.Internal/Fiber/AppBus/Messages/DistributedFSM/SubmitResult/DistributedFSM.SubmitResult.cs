/*
 * Request reporting the outcome of one executed state, named by bucket, scope, machine Guid and
 * Int64 state id. It carries fault, success and cancel flags, error text, execution time, result
 * bytes and an optional reschedule time. The response carries only a success flag. Integer keys 0
 * to 11 fix the field order.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitResult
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
		[Key(0)][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))] public string            Bucket { get; set; }
		[Key(1)]                                                                                            public GlowAppScope      Scope { get; set; }
		[Key(2)]                                                                                            public Guid              FsmId { get; set; }
		[Key(3)]                                                                                            public long              StateId { get; set; }
		/// <summary>
		/// IsFaulted, CompletedSuccessfully and IsCancelled are three independent booleans rather
		/// than one enum.
		/// </summary>
		[Key(4)]                                                                                            public bool              IsFaulted { get; set; }
		[Key(5)]                                                                                            public bool              CompletedSuccessfully { get; set; }
		[Key(6)]                                                                                            public string            ErrorMessage { get; set; }
		[Key(7)]                                                                                            public string            Exception { get; set; }
		/// <summary>
		/// An int count of milliseconds, the same type as ExecutionTimeMS in GetFSM's StateInfo.
		/// </summary>
		[Key(8)]                                                                                            public int               ExecutionTimeMilliseconds { get; set; }
		/// <summary>
		/// ResultData has no serializer field of its own in this message.
		/// </summary>
		[Key(9)]                                                                                            public byte[]            ResultData { get; set; }
		/// <summary>
		/// RescheduleAt is a nullable DateTimeOffset, so it carries its UTC offset, unlike the
		/// DateTime and tick fields in the other messages. Null leaves it unset.
		/// </summary>
		[Key(10)]                                                                                           public Nullable<DateTimeOffset> RescheduleAt { get; set; }
		[Key(11)]																						    public Boolean			 IsCancelled {get;set;}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Response : FiberMsg
	{
		[Key(0)]   public bool     IsSuccess { get; set; }
	}
}
