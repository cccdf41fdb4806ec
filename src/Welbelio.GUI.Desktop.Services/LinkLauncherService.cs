/*
 * Opens a URL by trying a shared opener first and, on Windows only, falling back to the program
 * registered for opening HTML files. Any failure returns false instead of throwing.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace Welbelio.GUI.Desktop.Services;

[EditorBrowsable(EditorBrowsableState.Never)]
public class LinkLauncherService : ILinkLauncherService
{
	public Task<bool> LaunchUrl(string url)
	{
		if (Tools.VFTools.OpenURL(url))
			return Task.FromResult(true);

		if (EnvironmentEx.IsRunningOnWindows)
			try
			{
				var key = @"htmlfile\shell\open\command";
				var value = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(key, false)!.GetValue(null, null) as string;
				// Takes the text between the first pair of quotes, so "C:\app\b.exe" "%1" yields
				// C:\app\b.exe. An unquoted value throws and leads to false.
				var fileName = value!.Split('"')[1];
				var processStartInfo = new ProcessStartInfo()
				{
					FileName = fileName,
					Arguments = url
				};
				var process = new Process() { StartInfo = processStartInfo };
				process.Start();
				return Task.FromResult(true);
			}
			catch { }

		return Task.FromResult(false);
	}
}
