using System.ComponentModel;

namespace Welbelio.Glow.API.Internal;

/// <summary>
/// Generic interface for authentication keys.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
#pragma warning disable IDE1006 // Naming Styles
public interface IAuthKey
	{
	/// <summary>
	/// Implementers report which kind of entity the key belongs to.
	/// </summary>
	public string EntityType { get; }

	}
#pragma warning restore IDE1006 // Naming Styles
