/*
 * Exposes the IServiceCollection through which this builder's registrations are added.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly.AppJobWorkerHelpers;
public interface IAppJobWorkerBuilder
{
	IServiceCollection Services { get; }
}
