/*
 * Request and response for an action on a whole bucket in a scope. The request names no machine,
 * only Bucket, Scope, an Action, and a bool and a long argument. The response returns success, a
 * message, and a bool and a long result. Integer keys 0 to 4 fix the field order.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Manage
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
		/// The members take the implicit values None 0, Enable 1, Disable 2, Pause 3 and Continue
		/// 4. Inserting a member before Continue renumbers the members after it and changes what a
		/// serialized number means.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public enum Actions
		{
			None = 0,
			Enable,
			Disable,
			Pause,
			Continue,
		}

		[Key(0)][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]                                  public string                                  Bucket { get; set; }
		[Key(1)]                                                                                                                             public GlowAppScope                            Scope { get; set; }
		
		[Key(2)]																															 public Actions									Action { get; set; }
		[Key(3)]																															 public Boolean									ActionData_Bool { get; set; }
		[Key(4)]																															 public Int64									ActionData_Long { get; set; }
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
