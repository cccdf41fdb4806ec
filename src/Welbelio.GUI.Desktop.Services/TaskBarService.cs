/*
 * Drives the taskbar progress indicator of the current process's main window by passing values and
 * states to the native taskbar helper. The window handle is looked up once and reused for every
 * later call.
 */
using System.ComponentModel;

using Welbelio.Tools.WindowsNative;

namespace Welbelio.GUI.Desktop.Services;

[EditorBrowsable(EditorBrowsableState.Never)]
public class TaskBarService : ITaskBarService
{
	#region Fields

	private nint? handle;

	#endregion Fields

	#region Methods

	/// <summary>
	/// Caches the first result even when it is zero, for example when no process is available, so
	/// the handle is never looked up again.
	/// </summary>
	private nint getHandle()
	{
		return handle ?? (handle = EnvironmentEx.CurrentProcess?.MainWindowHandle ?? nint.Zero).Value;
	}

	private TaskbarUtility.TaskbarProgressState toState(TaskbarItemProgressState v)
	{
		// Unlisted values fall back to NoProgress, the same as None.
		return v switch
		{
			TaskbarItemProgressState.Error => TaskbarUtility.TaskbarProgressState.Error,
			TaskbarItemProgressState.Indeterminate => TaskbarUtility.TaskbarProgressState.Indeterminate,
			TaskbarItemProgressState.None => TaskbarUtility.TaskbarProgressState.NoProgress,
			TaskbarItemProgressState.Paused => TaskbarUtility.TaskbarProgressState.Paused,
			TaskbarItemProgressState.Normal => TaskbarUtility.TaskbarProgressState.Normal,
			_ => TaskbarUtility.TaskbarProgressState.NoProgress,
		};
	}

	public void SetTaskBarProgress(double value, double max)
	{
		// Casting to ulong truncates, so 42.9 of 100.0 is sent as 42 of 100.
		TaskbarUtility.SetProgressValue(getHandle(), (ulong)value, (ulong)max);
	}

	public void SetTaskBarState(TaskbarItemProgressState state)
	{
		TaskbarUtility.SetProgressState(getHandle(), toState(state));
	}

	public void SetTaskBarState(TaskbarItemProgressState state, double value, double max)
	{
		// The value is set before the state, in both overloads' shared helper calls.
		TaskbarUtility.SetProgressValue(getHandle(), (ulong)value, (ulong)max);
		TaskbarUtility.SetProgressState(getHandle(), toState(state));
	}

	#endregion Methods
}
