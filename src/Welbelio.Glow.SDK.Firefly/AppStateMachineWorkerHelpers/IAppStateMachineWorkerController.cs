/*
 * Declares a settable paused flag for a state machine worker controller.
 */
namespace Welbelio.Glow.SDK.Firefly.AppStateMachineWorkerHelpers;
public interface IAppStateMachineWorkerController
{
	bool IsPaused { get; set; }
}
