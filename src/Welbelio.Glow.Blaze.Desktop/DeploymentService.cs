/*
 * Exposes project loading, compilation and per-deployment local records to the UI through the
 * IDeploymentService interface. Compilation is handed to a fresh HologramCompiler that runs on the
 * thread pool, and the awaited result comes back on the caller's context. Local records are read
 * from and written to the "DeploymentLocalInfo" LiteDB collection, matched by UniqueKey. Each
 * database call opens its own database through DB.OpenDB and disposes it before returning, so no
 * connection is shared between calls.
 */
using LiteDB;
using Microsoft.Extensions.Logging;
using MudBlazor.Utilities;
using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.Base.GUI;
using static Welbelio.Glow.Blaze.Pages.Dashboard.Deploy.DeployPage;
using Welbelio.Glow.Hologram.Compiler;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze
{
    sealed class DeploymentService : IDeploymentService
    {
        private readonly IPlatformServices PlatformServices;

        /// <summary>
        /// Receives the platform services from dependency injection; Program registers this class
        /// as a singleton.
        /// </summary>
        public DeploymentService(IPlatformServices platformServices)
        {
            PlatformServices = platformServices;
        }

        public Task LoadProjects(Project fromProj, string fromProjFilePath, Dictionary<string, Project> refs, CancellationToken cancellationToken)
        {
            // Forwards to the static HologramCompiler.LoadProjects, which fills refs with the
            // referenced projects.
            return HologramCompiler.LoadProjects(fromProj, fromProjFilePath, refs, cancellationToken);
        }

        /// <summary>
        /// Because the method awaits the Task.Run work, the using-scoped compiler is disposed only
        /// after compilation has finished or thrown.
        /// </summary>
        public async Task<Tuple<Tuple<LogLevel, string>[], SDK.Hologram>> Compile(string projectFilePath, string Build, Dictionary<string, string> Macros, bool IsPartialProject = false, Func<string, string, Task<bool>>? unsafeBuildCommandCB = null, Func<float, string, string, Task>? progressCB = null, Func<int, string, Task>? outputCB = null, ulong? DeploymentVersion = null, string? OutputDir = null, HashSet<ServiceBuilds>? allowed_Builds = null, CancellationToken cancellationToken = default)
        {
            using HologramCompiler hc = new HologramCompiler();
            // Task.Run moves the compile off the calling thread, and ConfigureAwait(true) resumes
            // on the caller's context, such as the UI, once the result is ready.
            return await Task.Run<Tuple<Tuple<LogLevel, string>[], SDK.Hologram>>(async () =>
            {
                return await hc.Compile(projectFilePath, Build, Macros, IsPartialProject, unsafeBuildCommandCB, progressCB, outputCB, DeploymentVersion, OutputDir, allowed_Builds, cancellationToken: cancellationToken).ConfigureAwait(false);
            }).ConfigureAwait(true);
        }

        /// <summary>
        /// Takes an already loaded master project as well as its path; otherwise it works like the
        /// path-only overload.
        /// </summary>
        public async Task<Tuple<Tuple<LogLevel, string>[], SDK.Hologram>> Compile(string masterProjectFilePath, Project masterProject, string Build, Dictionary<string, string> Macros, bool IsPartialProject = false, Func<string, string, Task<bool>>? unsafeBuildCommandCB = null, Func<float, string, string, Task>? progressCB = null, Func<int, string, Task>? outputCB = null, ulong? DeploymentVersion = null, string? OutputDir = null, HashSet<ServiceBuilds>? allowed_Builds = null, CancellationToken cancellationToken = default)
        {
            using HologramCompiler hc = new HologramCompiler();
            return await Task.Run<Tuple<Tuple<LogLevel, string>[], SDK.Hologram>>(async () =>
            {
                // allowed_Builds is named while the following false is positional, so that flag is
                // always passed as false from here.
                return await hc.Compile(masterProjectFilePath, masterProject, Build, Macros, IsPartialProject, unsafeBuildCommandCB, progressCB, outputCB, DeploymentVersion, OutputDir, allowed_Builds: allowed_Builds, false, cancellationToken).ConfigureAwait(false);
            }).ConfigureAwait(true);
        }

        public Task<DeploymentLocalInfoDescriptor> LoadDeploymentLocalInfo(string key)
        {
            // The lookup runs on the thread pool so the caller is not blocked by opening the
            // database file.
            return Task.Run(async () =>
            {
                try
                {
                    using LiteDatabase db = DB.OpenDB();
                    ILiteCollection<DeploymentLocalInfoDescriptor> collection = db.GetCollection<DeploymentLocalInfoDescriptor>("DeploymentLocalInfo");
                    // If no record has this key, FindOne yields null, which the caller gets as the
                    // result.
                    return collection.FindOne(x => x.UniqueKey == key);
                }
                catch (Exception e)
                {
                    // Any database failure is passed to DebugEx.Assert and the method still
                    // returns null, so callers cannot tell a failure from a missing record.
                    DebugEx.Assert(e);
                }
                return null;
            });
        }

        public async Task SaveDeploymentLocalInfo(DeploymentLocalInfoDescriptor info)
        {
            // Task.Yield returns control to the caller before the synchronous database work
            // starts. Unlike the load path, exceptions here reach the caller.
            await Task.Yield();
            using LiteDatabase db = DB.OpenDB();
            ILiteCollection<DeploymentLocalInfoDescriptor> collection = db.GetCollection<DeploymentLocalInfoDescriptor>("DeploymentLocalInfo");
            // This is an upsert keyed on UniqueKey. The existence check matches on UniqueKey,
            // while LiteDB's Update finds the document by its id.
            if (collection.Exists(x => x.UniqueKey == info.UniqueKey))
            {
                collection.Update(info);
            }
            else
            {
                collection.Insert(info);
            }
        }
    }
}
