using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Interface for managing service tags.
/// </summary>
public interface IServiceTagManager
{
	/// <summary>
	/// Sets the value for a service tag with the specified tag type.
	/// </summary>
	/// <typeparam name="TTag">The type of the service tag.</typeparam>
	/// <param name="value">The value to set for the service tag.</param>
	/// <returns>A task representing the asynchronous operation.</returns>
	Task SetValue<TTag>(string value) where TTag : ServiceTagAttribute;
}
