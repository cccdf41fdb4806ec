namespace Welbelio.GUI;

/// <summary>
/// Provides methods to launch processes
/// </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public interface IProcessLauncherService
{
    /// <summary>
    /// Launches a process with the specified command and arguments or command line
    /// This launches a non parented process
    /// </summary>
    /// <param name="process">The process to launch</param>
    /// <param name="arguments">the arguments of the process</param>
    void LaunchProcess(string process, string arguments);

    /// <summary>
    /// Launches a process with the specified command and arguments or command line
    /// This launches a non parented process
    /// </summary>
    /// <param name="process">The process to launch</param>
    void LaunchProcess(string process) => LaunchProcess(process, null);
}
