/*
 * Starts a bridge container through the docker CLI at most once per process. It force-removes any
 * container with the fixed name, then runs a detached one with both ports in a PORTS variable. A
 * flag checked before and after taking an async lock lets concurrent callers share a single
 * attempt.
 */
using Welbelio;
using Welbelio.Tools;
using System;
using System.Threading.Tasks;

namespace Welbelio.Glow.Firefly
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    static class DockerHelper
    {
        const string ContainerName = "welbelio.glow.dockerbridge.localhost";

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static async Task EnsureDockerBridge()
        {
            // Fast path without the lock once an attempt has finished.
            if (_brideSetup) return;

            await locker.GetLockAsync();
            try
            {
                // Checked again under the lock because another caller may have finished while this
                // one waited.
                if (_brideSetup) return;

                try
                {
                    // With -f a running container is removed too; failures and the timeout are
                    // ignored, so a missing container does not stop setup.
                    string rmCmd = $"rm -f \"{ContainerName}\"";
                    await VFTools.RunShellCommandAsync("docker", rmCmd, null, true).TimeoutAfter(TimespanEx.Seconds_5);
                }
                catch { }

                var controlPort = 15010;
                var serverPort = 14000;
                string createCmd = $"run --name \"{ContainerName}\" -e \"PORTS={controlPort},{serverPort}\" --cap-add=NET_ADMIN --cap-add=NET_RAW --restart on-failure -d welbelio/welbelio.glow.dockerbridge:latest";
                var res = await VFTools.RunShellCommandAsync("docker", createCmd, null, true).TimeoutAfter(TimespanEx.Seconds_15);
                if (res.Item1 != 0)
                {
                    // A name-in-use error means the container already exists, so it is treated
                    // like success.
                    if (!(res.Item2?.Contains($"The container name \"/{ContainerName}\" is already in use by container") ?? false))
                    {
                        ConsoleEx.WriteLine($"*** ERROR : Could not start docker bridge. ({res.Item2})");
                        return;
                    }
                }
                // Short pause after a successful start before the caller proceeds.
                await Task.Delay(500);
                return;
            }
            catch (Exception ex)
            {
                ConsoleEx.WriteLine($"Failed to init glow docker bridge ({ex.Message}){Environment.NewLine}StackTrace :{ex.StackTrace})");
                return;
            }
            finally
            {
                // Set in finally, so a failed or timed-out attempt also counts as done and is
                // never retried.
                _brideSetup = true;
                locker.ReleaseLock();
            }
        }

        static bool _brideSetup = false;
        static readonly AsyncLocker locker = new AsyncLocker();
    }
}
