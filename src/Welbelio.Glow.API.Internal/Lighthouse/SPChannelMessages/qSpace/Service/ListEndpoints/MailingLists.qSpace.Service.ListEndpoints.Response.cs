/*
 * Endpoint listing reply: status fields plus a list of EndpointDescriptor entries. Each entry
 * names its module and endpoint and tags it with flags. The request's Include bits and the
 * descriptor's Is bits use the same values, 1 and 2.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[global::MessagePack.Key("IsSuccess")]
	public bool IsSuccess { get; set; } = default!;


	[global::MessagePack.Key("IsPermissionDenied")]
	public bool IsPermissionDenied { get; set; } = default!;


	[global::MessagePack.Key("Message")]
	public string Message { get; set; } = default!;


	[global::MessagePack.Key("Endpoints")]
	public List<Response.EndpointDescriptor> Endpoints { get; set; } = default!;


	[global::MessagePack.MessagePackObject]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class EndpointDescriptor : SafeType
	{
		[global::MessagePack.Key("ModuleName")]
		public string ModuleName { get; set; } = default!;


		[global::MessagePack.Key("EndpointName")]
		public string EndpointName { get; set; } = default!;


		[global::MessagePack.Key("Flags")]
		public EndpointDescriptor.eFlags Flags { get; set; } = default!;


		[global::System.Flags]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public enum eFlags
		{
			/// <summary>
			/// IsAction = 1 and IsInterop = 2 match the request bits by value only. The two enums
			/// are separate types, so moving a value from one to the other needs an explicit cast.
			/// </summary>
			None = 0,
			IsAction = 1,
			IsInterop = 1 << 1,
		}
	}
}
