using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Annotations;

/// <summary>
/// SDK flavours a message can be published to. None keeps the message out of that SDK.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public enum ClientSDK
{
	None = 0,
	All  = 1,
}

/// <summary>
/// Server-side counterpart of <see cref="ClientSDK"/>.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public enum ServerSDK
{
	None = 0,
	All  = 1,
}

/// <summary>
/// Marks a message type as part of the public wire surface and says which SDKs carry it.
/// A side that is not named stays <c>All</c>.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ShinyAttribute : Attribute
{
	public ClientSDK ClientSDK { get; set; } = ClientSDK.All;
	public ServerSDK ServerSDK { get; set; } = ServerSDK.All;
}

/// <summary>
/// Marks a member whose value is also kept for use while the node is cut off from Lighthouse.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class OfflineAttribute : Attribute
{
}

/// <summary>
/// The protocol version from which a member is sent; older peers leave it at its default.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MinVersionAttribute : Attribute
{
	public Version Version { get; }

	public MinVersionAttribute(int Major, int Minor, int Build)
	{
		Version = new Version(Major, Minor, Build);
	}
}
