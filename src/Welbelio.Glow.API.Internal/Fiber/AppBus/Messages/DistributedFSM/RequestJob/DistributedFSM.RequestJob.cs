/*
 * The request asks for a job from a queue in a scope for a deployment id. The response identifies
 * what was handed out: the machine Guid, the Int64 state id, the user state number and the one it
 * came from, the ray id, the deployment id, a failure count, and the request bytes with their
 * serializer. Integer keys fix the field order.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.RequestJob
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
		[Key(0)][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))] public String                    Queue { get; set; }
		[Key(1)]                                                                                            public GlowAppScope              Scope { get; set; }
		/// <summary>
		/// DeploymentId is Int64, the same type as the one in the response and as DeploymentId in
		/// GetFSM.
		/// </summary>
		[Key(2)]                                                                                            public Int64                     DeploymentId { get; set; }
	}
	#endregion

	#region Response
	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Response : FiberMsg
	{
		[Key(0)]                              public bool                         IsSuccess { get; set; }
		/// <summary>
		/// FSMId and StateId have the same types as the FsmId and StateId that SubmitResult and
		/// SubmitStatus carry.
		/// </summary>
		[Key(1)]                              public Guid                         FSMId { get; set; }
		[Key(2)]                              public long                         StateId { get; set; }
		[Key(3)]                              public int                          UserStateId { get; set; }
		[Key(4)]                              public int                          FromUserStateId { get; set; }
		[Key(5)]                              public string                       RayId { get; set; }
		[Key(6)]                              public long                         DeploymentId { get; set; }
		[Key(7)]                              public int                          Failures { get; set; }
		[Key(8)]                              public AppDataSerializer            Serializer { get; set; }
		[Key(9)]                              public Byte[]                       RequestData { get; set; }
	}
	#endregion
}
