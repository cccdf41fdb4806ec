using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Internal extension of the push service that can send to every client of a named module, not one
/// client.
/// </summary>
internal interface IPushServiceWithBroadcast : IPushService
{
	/// <summary>
	/// Pushes a broadcast message asynchronously.
	/// </summary>
	/// <typeparam name="TMsg">The type of the message.</typeparam>
	/// <param name="moduleName">The module name.</param>
	/// <param name="topic">The push topic.</param>
	/// <param name="message">The message to be pushed.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	abstract ValueTask<bool> PushBroadcastMessage<TMsg>(string moduleName, PushTopic<TMsg> topic, TMsg message, CancellationToken cancellationToken = default);
}
