/*
 * Starts an external program with an argument string, without waiting for it or keeping the
 * returned process.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace Welbelio.GUI.Desktop.Services;

[EditorBrowsable(EditorBrowsableState.Never)]
public class ProcessLauncherService : IProcessLauncherService
{
	public void LaunchProcess(string process, string arguments)
	{
		Process.Start(process, arguments);
	}
}
