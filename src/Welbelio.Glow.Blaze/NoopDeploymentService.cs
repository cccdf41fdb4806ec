/*
 * Fills the IDeploymentService slot where deployment is unavailable: every member throws
 * NotSupportedException instead of compiling, loading projects or storing deployment info. None of
 * the methods is async, so the exception is raised at the call itself rather than through a
 * returned faulted Task, even if that Task would never be awaited.
 */
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static Welbelio.Glow.Blaze.Pages.Dashboard.Deploy.DeployPage;

namespace Welbelio.Glow.Blaze;

public class NoopDeploymentService : IDeploymentService
{
    /// <summary>
    /// Both Compile overloads ignore every argument, including the callbacks and the cancellation
    /// token, and throw before any callback can run.
    /// </summary>
    public Task<Tuple<Tuple<LogLevel, string>[], Hologram>> Compile(string projectFilePath, string Build, Dictionary<string, string> Macros, bool IsPartialProject = false, Func<string, string, Task<bool>> unsafeBuildCommandCB = null, Func<float, string, string, Task> progressCB = null, Func<int, string, Task> outputCB = null, ulong? DeploymentVersion = null, string OutputDir = null, HashSet<ServiceBuilds> allowed_Builds = null, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException();
    }

    public Task<Tuple<Tuple<LogLevel, string>[], Hologram>> Compile(string masterProjectFilePath, Project masterProject, string Build, Dictionary<string, string> Macros, bool IsPartialProject = false, Func<string, string, Task<bool>> unsafeBuildCommandCB = null, Func<float, string, string, Task> progressCB = null, Func<int, string, Task> outputCB = null, ulong? DeploymentVersion = null, string OutputDir = null, HashSet<ServiceBuilds> allowed_Builds = null, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Saving and loading DeploymentLocalInfoDescriptor throw as well, so nothing is persisted and
    /// nothing is returned for any key.
    /// </summary>
    public Task SaveDeploymentLocalInfo(DeploymentLocalInfoDescriptor desc)
    {
        throw new NotSupportedException();
    }

    public Task<DeploymentLocalInfoDescriptor> LoadDeploymentLocalInfo(string key)
    {
        throw new NotSupportedException();
    }

    public Task LoadProjects(Project fromProj, string fromProjFilePath, Dictionary<string, Project> refs, CancellationToken cancellationToken)
    {
        throw new NotSupportedException();
    }
}
