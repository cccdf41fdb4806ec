/*
 * Gathers git details for the folder holding a given file by running three git commands there in
 * turn: origin remote URL, full HEAD commit id, then branch name. Each value is set on a GitInfo
 * only when its command exits with code 0. Any exception, such as git not being on the path, makes
 * the whole result null.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Welbelio.Glow.SDK.HologramDescriptors;

namespace Welbelio.Glow.Hologram.Compiler
{
	public partial class HologramCompiler : IDisposable
	{
		private static async Task<GitInfo> GetGitInfo(string filepath)
		{
			try
			{
				var info = new GitInfo();
				var directory = Path.GetDirectoryName(filepath);

				using (var process = Process.Start(new ProcessStartInfo
				{
					FileName = "git",
					Arguments = "config --get remote.origin.url",
					WorkingDirectory = directory,
					UseShellExecute = false,
					CreateNoWindow = true,
					RedirectStandardOutput = true,
				}))
				{
					// Output is read to the end before WaitForExit, so a full output pipe cannot
					// leave the child process blocked.
					var output = await process.StandardOutput.ReadToEndAsync();
					process.WaitForExit();
					if (process.ExitCode == 0)
					{
						// Keeps only the text after the "@", so "git@host:org/repo.git"
						// becomes "host:org/repo.git"; a URL without one stays whole.
						var origin = output?.Trim()?.Trim('\r', '\n');
						origin = origin?.RightOf("@") ?? origin;
						info.Origin = origin;
						// Takes the last path segment of origin and drops its extension.
						info.RepositoryName = Path.GetFileNameWithoutExtension(origin).TrimOrNull();
					}
				}

				// With --verify, git fails when HEAD does not resolve, as in a repository with no
				// commits, so CommitId stays unset.
				using (var process = Process.Start(new ProcessStartInfo
				{
					FileName = "git",
					Arguments = "rev-parse --verify HEAD",
					WorkingDirectory = directory,
					UseShellExecute = false,
					CreateNoWindow = true,
					RedirectStandardOutput = true,
				}))
				{
					var output = await process.StandardOutput.ReadToEndAsync();
					process.WaitForExit();
					if (process.ExitCode == 0)
						info.CommitId = output?.Trim()?.Trim('\r', '\n');
				}

				// Prints the branch name, or "HEAD" when the checkout is detached.
				using (var process = Process.Start(new ProcessStartInfo
				{
					FileName = "git",
					Arguments = "rev-parse --abbrev-ref HEAD",
					WorkingDirectory = directory,
					UseShellExecute = false,
					CreateNoWindow = true,
					RedirectStandardOutput = true,
				}))
				{
					var output = await process.StandardOutput.ReadToEndAsync();
					process.WaitForExit();
					if (process.ExitCode == 0)
						info.Branch = output?.Trim()?.Trim('\r', '\n');
				}

				return info;
			}
			catch
			{
				// Values already gathered are dropped here, not returned in part.
				return null;
			}
		}
	}
}
