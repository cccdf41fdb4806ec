using Welbelio.Glow.SDK;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Represents an output formatter for formatting the Photon action context.
/// </summary>
public interface IOutputFormatter
{
	/// <summary>
	/// Writes the output asynchronously.
	/// </summary>
	/// <param name="context">The Photon action context.</param>
	/// <param name="rsp">The Glow response.</param>
	/// <param name="model">The response model.</param>
	/// <param name="requestContentType">The content type of the request.</param>
	/// <param name="acceptSet">The set of accepted content types.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	ValueTask WriteAsync(IActionContext context, IPhotonActionResponse rsp, object model, string requestContentType, List<string> acceptSet, CancellationToken cancellationToken);
}
