using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.SDK;
using static Welbelio.Glow.Blaze.Pages.Dashboard.Deploy.DeployPage;

namespace Welbelio.Glow.Blaze;

/// <summary>
/// Represents a service responsible for deploying projects, including collecting, compiling
/// and building them into holograms.
/// </summary>
public interface IDeploymentService
{
    /// <summary>
    /// Asynchronously loads the local deployment descriptor.
    /// </summary>
    /// <param name="key">The key provider.</param>
    /// <returns>The loaded local deployment descriptor.</returns>
    Task<DeploymentLocalInfoDescriptor> LoadDeploymentLocalInfo(string key);

    /// <summary>
    /// Asynchronously saves the specified local deployment descriptor.
    /// </summary>
    /// <param name="desc">The local deployment descriptor to save.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task SaveDeploymentLocalInfo(DeploymentLocalInfoDescriptor desc);

    /// <summary>
    /// Asynchronously loads the projects from the specified project file and its references.
    /// </summary>
    /// <param name="fromProj">The project to load.</param>
    /// <param name="fromProjFilePath">The project file path; null if projProject is not master.</param>
    /// <param name="refs">The project references.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task LoadProjects(Project fromProj, string fromProjFilePath,
        Dictionary<string, Project> refs, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously compiles a project from the specified project file path and outputs a hologram.
    /// </summary>
    /// <param name="projectFilePath">The path of the project file to be compiled.</param>
    /// <param name="Build">The build platform for the compiled hologram (e.g. "Decentra").</param>
    /// <param name="Macros">The macros and their values for the compilation process.</param>
    /// <param name="IsPartialProject">true if this is a partial project in a deployment; otherwise, false. Default is false.</param>
    /// <param name="unsafeBuildCommandCB">The callback function to handle unsafe build commands. If not provided, unsafe build commands will be ignored. Default is null.</param>
    /// <param name="progressCB">The callback function to handle progress updates during the compilation process. Default is null.</param>
    /// <param name="outputCB">The callback function to handle output during the compilation process. Default is null.</param>
    /// <param name="DeploymentVersion">The optional deployment version of the hologram during compilation.</param>
    /// <param name="OutputDir">The optional output directory of the hologram during compilation.</param>
    /// <param name="allowed_Builds">The optional allowed builds. Default is null.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the compilation process. Default is default.</param>
    /// <exception cref="OperationCanceledException">The cancellation token has cancelled the operation.</exception>
    /// <returns>A task that represents the asynchronous operation. The task result contains the compilation log and a hologram.</returns>
    Task<Tuple<Tuple<LogLevel, string>[], Hologram>> Compile(
        string projectFilePath,
        string Build,
        Dictionary<string, string> Macros,
        bool IsPartialProject = false,
        Func<string, string, Task<bool>> unsafeBuildCommandCB = null,
        Func<float, string, string, Task> progressCB = null,
        Func<int, string, Task> outputCB = null,
        ulong? DeploymentVersion = null,
        string OutputDir = null,
        HashSet<SDK.HologramDescriptors.Firefly.ServiceBuilds> allowed_Builds = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously compiles a master project with the specified parameters and outputs a hologram.
    /// </summary>
    /// <param name="masterProjectFilePath">The path of the master project file.</param>
    /// <param name="masterProject">The master project.</param>
    /// <param name="Build">The build platform for the compiled hologram (e.g. "Decentra").</param>
    /// <param name="Macros">The macros and their values to be used during the compilation process.</param>
    /// <param name="IsPartialProject">true if this is a partial project in a deployment; otherwise, false. Default is false.</param>
    /// <param name="unsafeBuildCommandCB">The callback function to handle unsafe build commands. If not provided, unsafe build commands will be ignored. Default is null.</param>
    /// <param name="progressCB">The callback function to handle progress updates during the compilation process. Default is null.</param>
    /// <param name="outputCB">The callback function to handle output during the compilation process. Default is null.</param>
    /// <param name="DeploymentVersion">The optional version of the deployment of the hologram to be compiled.</param>
    /// <param name="OutputDir">The optional output directory of the hologram during compilation.</param>
    /// <param name="allowed_Builds">The optional collection of allowed builds to be used during the compilation process. Default is null.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the compilation process. Default is default.</param>
    /// <exception cref="OperationCanceledException">The cancellation token has cancelled the operation.</exception>
    /// <returns>A task that represents the asynchronous operation. The task result contains the compilation log and the resulting hologram.</returns>
    Task<Tuple<Tuple<LogLevel, string>[], Hologram>> Compile(
        string masterProjectFilePath,
        Project masterProject,
        string Build,
        Dictionary<string, string> Macros,
        bool IsPartialProject = false,
        Func<string, string, Task<bool>> unsafeBuildCommandCB = null,
        Func<float, string, string, Task> progressCB = null,
        Func<int, string, Task> outputCB = null,
        ulong? DeploymentVersion = null,
        string OutputDir = null,
        HashSet<SDK.HologramDescriptors.Firefly.ServiceBuilds> allowed_Builds = null,
        CancellationToken cancellationToken = default);
}
