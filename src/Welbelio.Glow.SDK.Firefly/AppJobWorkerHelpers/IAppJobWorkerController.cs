/*
 * Declares a settable paused flag that a job worker controller exposes.
 */
namespace Welbelio.Glow.SDK.Firefly.AppJobWorkerHelpers;

public interface IAppJobWorkerController
{
	bool IsPaused { get; set; }
}
