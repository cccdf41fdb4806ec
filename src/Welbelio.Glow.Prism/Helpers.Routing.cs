using Microsoft.Extensions.Primitives;
using Welbelio.Glow.Prism.REST;
using Welbelio.Glow.Prism.Types;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

namespace Welbelio.Glow.Prism
{
    internal static partial class Helpers
    {
        /// <summary>
        /// Resolves a request path of a space to its route: the space's URL rewrite rules apply
        /// first, then the leading segments name the service (else the domain's default service,
        /// else the space's), an optional "vN" segment its version, then the module and the action
        /// ("Default"/"default" when absent). A path that names no action but one of the service's
        /// static files gives that file instead (sendFileInfo). args is left on what the route did
        /// not consume. For an OPTIONS preflight the action is looked up by the requested method.
        /// A space without the service gives 404 with the not-found page.
        /// </summary>
        internal static RestRoute? GetHookFromUri(
            ref QuantumSpaceInfo qSpaceInfo,
            ref Uri2 url,
            Methods sdkMethod,
            Methods accessControlMethod,
            string? defaultService,
            ref StringSplitQueue.Reader args,
            Microsoft.AspNetCore.Http.IHeaderDictionary headers,
            out string ErrorMsg,
            out ReadOnlyMemory<byte> ErrorHtml,
            out HttpStatusCode? ErrorCode,
            out FileSendInfo sendFileInfo,
            out string operationId,
            out RESTRouter.CORS_Policy cors,
            out RESTRouter.ServiceInfo srvInfo,
            out RESTRouter.ModuleInfo modInfo,
            out RESTRouter.ActionInfo actionInfo)
        {
            ErrorMsg = null!;
            ErrorHtml = ReadOnlyMemory<byte>.Empty;
            ErrorCode = null;
            sendFileInfo = default;
            operationId = null!;
            cors = null!;
            srvInfo = null!;
            modInfo = null!;
            actionInfo = null!;

            var router = qSpaceInfo?.RESTHookRouter;
            if (router is null)
            {
                ErrorCode = HttpStatusCode.NotFound;
                ErrorMsg = "Quantum space not found";
                ErrorHtml = GetDefaultHtmls().NotFound;
                return null;
            }

            if (router.HasUrlRewriteRules() && router.ApplyUrlRewriteRules(url.AbsolutePath) is string rewritten && rewritten != url.AbsolutePath)
            {
                url = url.WithAbsolutePath(rewritten);
            }

            args = StringSplitQueue.GetStack(url.AbsolutePath ?? "/").GetReader();

            // service (and version)
            var serviceName = router.ConsumeServiceNameFromArgs(ref args) ?? defaultService ?? router.DefaultServiceName;
            string? version = null;
            if (args.TryPeek(out var versionArg) && IsValidVersion(versionArg))
            {
                version = versionArg;
                args.DequeueOrDefault();
            }
            var serviceNameWithVersion = router.GetServiceNameWithVersion(serviceName, version) ?? serviceName;
            srvInfo = router.GetServiceInfo(serviceNameWithVersion?.ToLowerInvariant())!;
            if (srvInfo is null)
            {
                ErrorCode = HttpStatusCode.NotFound;
                ErrorMsg = $"Service '{serviceName}' not found";
                ErrorHtml = GetDefaultHtmls().NotFound;
                return null;
            }

            // module and action
            var method = sdkMethod == Methods.OPTIONS && accessControlMethod != Methods.NONE ? accessControlMethod : sdkMethod;
            var secondaryMethod = method == Methods.GET ? Methods.HEAD : method;

            string? moduleArg = args.PeekOrDefault();
            string? moduleName = router.GetModuleNameWithVersion(srvInfo, moduleArg, version);
            bool moduleConsumed = moduleArg != null && moduleName != null && srvInfo.Modules.ContainsKey(moduleName);
            if (!moduleConsumed)
            {
                moduleName = router.GetModuleNameWithVersion(srvInfo, null, version);
            }
            string? actionArg = args.PeekOrDefault(moduleConsumed ? 1 : 0);

            var hook = router.GetHook(srvInfo, moduleName, actionArg ?? "default", method, secondaryMethod, out var mod, out var action);
            if (hook is not null && action is not null && actionArg is not null && string.Equals(action.Name, actionArg, StringComparison.OrdinalIgnoreCase))
            {
                if (moduleConsumed) args.DequeueOrDefault();
                args.DequeueOrDefault();
            }
            else if (moduleConsumed && (hook is not null || mod?.IsPushHub == true))
            {
                // a push hub's SignalR requests (negotiate, connect) name no action: the rest goes to the hub
                args.DequeueOrDefault();
            }
            modInfo = mod!;
            actionInfo = action!;

            // a static file of the service, when no action took the path
            if (hook is null && srvInfo.Files is { } files && (sdkMethod == Methods.GET || sdkMethod == Methods.HEAD))
            {
                var filePath = args.Count > 0 ? args.Build().ToLowerInvariant() : null;
                var file = filePath is not null
                    ? files.TryGetValue(filePath, out var f) ? f : null
                    : srvInfo.HasIndexHtml ? srvInfo.IndexHtmlFileInfo : null;
                if (file is not null)
                {
                    sendFileInfo = new FileSendInfo(file.PhysicalFilepath, file.Checksum, file.ContentType, file.CacheControl, file.ResponseCompression, file.Headers?.Select(h => (h.Key, h.Value)).ToList()!);
                    modInfo = null!;
                    actionInfo = null!;
                }
            }

            // neither an action nor a file of the service
            if (hook is null && sendFileInfo.FilePath is null)
            {
                ErrorCode = HttpStatusCode.NotFound;
                ErrorMsg = $"Route '{url.AbsolutePath}' not found in service '{serviceName}'";
                ErrorHtml = GetDefaultHtmls().NotFound;
            }

            // CORS: the action's scheme, else the service's default
            var corsScheme = hook?.Security?.CORS_Scheme;
            cors = (corsScheme != null && srvInfo.CORS_Schemes?.TryGetValue(corsScheme, out var scheme) == true ? scheme : srvInfo.Default_CORS_Scheme)!;

            // only an operation route carries an operation id (the service looks it up in its running operations)
            if (hook is not null && hook.Flags.HasFlag(RestRoute.ActionFlags.IsOperation))
            {
                operationId = WeakInternSafe($"{hook.ServiceName}.{hook.ModuleName}.{hook.ActionName}");
            }
            return hook;
        }
    }
}
