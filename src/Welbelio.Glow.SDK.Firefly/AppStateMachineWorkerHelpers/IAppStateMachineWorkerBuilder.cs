/*
 * Exposes the IServiceCollection through which state machine worker registrations are added.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly.AppStateMachineWorkerHelpers;
public interface IAppStateMachineWorkerBuilder
{
	IServiceCollection Services { get; }
}
