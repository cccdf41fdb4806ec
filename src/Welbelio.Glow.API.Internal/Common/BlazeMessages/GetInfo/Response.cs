/*
 * The reply to a GetInfo request: a success flag, a message, and a list of services, each with a
 * name and its log lines.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Common.BlazeMessages.GetInfo;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
	{
	[MessagePackObject(keyAsPropertyName: false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class ServiceInfo
		{
		[Key("ServiceName")]
		public string ServiceName { get; set; } = default;

		[Key("Log")]
		public string[] Log { get; set; } = default;
		}

	[Key("IsSuccess")]
	public bool IsSuccess { get; set; } = false;

	[Key("Message")]
	public string Message { get; set; } = "";

	/// <summary>
	/// The wire key is "ServiceInfo" while the property is Services, so renaming the property
	/// leaves the serialized form unchanged. The list defaults to null.
	/// </summary>
	[Key("ServiceInfo")]
	public List<ServiceInfo> Services { get; set; } = default;
	}
