/*
 * Request and response for an action on one state machine, named by bucket, scope and Guid FsmId.
 * They use the same bool and long argument and result pair as the bucket-wide Manage messages.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.ManageFsm
{
    using System;
    using System.ComponentModel;
    using Welbelio.Glow.SDK;
    using Welbelio.Glow.SDK.Fiber;
    using SDK;

    using MessagePack;


	/*--------------------------------------------------------------------------------------------*/


	#region Request
	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Request : FiberMsg
	{
		/// <summary>
		/// The implicit values are None 0, Delete 1 and Cancel 2. These differ from the Manage
		/// Actions, where 1 is Enable, so a number from one enum does not mean the same action in
		/// the other.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public enum Actions
		{
			None = 0,
			Delete,
			Cancel,
		}

		[Key(0)][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]                                  public string                                  Bucket { get; set; }
		[Key(1)]                                                                                                                             public GlowAppScope                            Scope { get; set; }
		/// <summary>
		/// FsmId takes key 2, so Action and the argument fields sit one key higher than in the
		/// Manage request.
		/// </summary>
		[Key(2)]																															 public Guid									FsmId { get; set; }
		[Key(3)]																															 public Actions									Action { get; set; }
		[Key(4)]																															 public Boolean									ActionData_Bool { get; set; }
		[Key(5)]																															 public Int64									ActionData_Long { get; set; }
	}
	#endregion

	#region Response
	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Response : FiberMsg
	{
		[Key(0)] public bool   IsSuccess { get; set; }
		[Key(1)] public string Message { get; set; }
		[Key(2)] public bool   ResultData_Bool { get; set; }
		[Key(3)] public Int64  ResultData_Long { get; set; }
	}
	#endregion
}
