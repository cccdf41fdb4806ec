using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Welbelio.Tools.WindowsNative;

/// <summary>
/// Shows progress on a window's taskbar button through the Windows shell's ITaskbarList3. Other
/// systems have no such taskbar API, so there the calls do nothing; a zero window handle does
/// nothing either.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class TaskbarUtility
{
	/// <summary>
	/// The TBPFLAG values of ITaskbarList3::SetProgressState.
	/// </summary>
	public enum TaskbarProgressState
	{
		NoProgress = 0,
		Indeterminate = 0x1,
		Normal = 0x2,
		Error = 0x4,
		Paused = 0x8,
	}

	private static readonly object locker = new();
	private static ITaskbarList3 taskbarList;

	public static void SetProgressState(nint windowHandle, TaskbarProgressState state)
	{
		if (getTaskbarList(windowHandle) is { } list)
			list.SetProgressState(windowHandle, state);
	}

	public static void SetProgressValue(nint windowHandle, ulong completed, ulong total)
	{
		if (getTaskbarList(windowHandle) is { } list)
			list.SetProgressValue(windowHandle, completed, total);
	}

	private static ITaskbarList3 getTaskbarList(nint windowHandle)
	{
		if (windowHandle == nint.Zero || !OperatingSystem.IsWindows())
			return null;

		lock (locker)
		{
			if (taskbarList == null)
			{
				var list = (ITaskbarList3)new CTaskbarList();
				list.HrInit();
				taskbarList = list;
			}
			return taskbarList;
		}
	}

	[ComImport]
	[Guid("56FDF344-FD6D-11d0-958A-006097C9A090")]
	[ClassInterface(ClassInterfaceType.None)]
	private class CTaskbarList
	{
	}

	// Methods in vtable order: ITaskbarList, ITaskbarList2, then the ITaskbarList3 ones used here.
	[ComImport]
	[Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	private interface ITaskbarList3
	{
		// ITaskbarList
		[PreserveSig] void HrInit();
		[PreserveSig] void AddTab(nint hwnd);
		[PreserveSig] void DeleteTab(nint hwnd);
		[PreserveSig] void ActivateTab(nint hwnd);
		[PreserveSig] void SetActiveAlt(nint hwnd);

		// ITaskbarList2
		[PreserveSig] void MarkFullscreenWindow(nint hwnd, [MarshalAs(UnmanagedType.Bool)] bool fFullscreen);

		// ITaskbarList3
		[PreserveSig] void SetProgressValue(nint hwnd, ulong ullCompleted, ulong ullTotal);
		[PreserveSig] void SetProgressState(nint hwnd, TaskbarProgressState state);
	}
}
