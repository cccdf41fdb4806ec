/*
 * Small state-holding helpers for the compiler, each pairing a few captured fields with one or two
 * methods that serve as predicates, per-item collectors or background tasks. Collectors lock the
 * shared list or dictionary they fill, so several callers can add to it at once. Feature and
 * attribute checks log errors into the compilation log instead of throwing, which lets one run
 * report many problems. The output monitor copies a process's stdout and stderr lines into the
 * same log and forwards them to an optional callback.
 */
using Mono.Cecil;

using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using static Welbelio.Extensions;

using HoloFileInfo = Welbelio.Glow.SDK.HologramDescriptors.FileInfo;
using PrismServiceDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor;

namespace Welbelio.Glow.Hologram.Compiler
{
    public partial class HologramCompiler
    {
        private sealed class ServiceScope
        {
            public List<TypeDefinition> serviceMainTypes;
            public string serviceName;
            public ServiceInfo info;
            public CompilationScope compilation;

            /// <summary>
            /// Types that are not assignable to FireflyService are silently skipped.
            /// </summary>
            internal void CollectServiceMainType(TypeDefinition t)
            {
                if (_Exts.IsAssignableFrom2(typeof(FireflyService), t, false))
                {
                    lock (serviceMainTypes)
                        serviceMainTypes.Add(t);
                }
            }

            internal T AssertApiFeatureType<T, TBase>(bool matchGeneric, ref FeatureTypeCheck a) where T : class where TBase : class
            {
                // A failed check only logs an error; the parameter is still returned cast to T, or
                // null when it is not a T.
                if (!_Exts.IsAssignableFrom2(typeof(TBase), a.featureType, matchGeneric))
                    compilation.log.AddError($"App feature '{a.featureType.FullName}' in service '{serviceName}' must inherit from {typeof(TBase).Name}");
                return (object)a.parameter as T;
            }

            internal T AssertApiFeatureType2<T, TBase1, TBase2>(bool matchGeneric, ref FeatureTypeCheck a) where T : class where TBase1 : class where TBase2 : class
            {
                // Logs an error only when the feature type derives from neither base.
                if (!_Exts.IsAssignableFrom2(typeof(TBase1), a.featureType, matchGeneric) && !_Exts.IsAssignableFrom2(typeof(TBase2), a.featureType, matchGeneric))
                    compilation.log.AddError($"App feature '{a.featureType.FullName}' in service '{serviceName}' must inherit from {typeof(TBase1).Name} or {typeof(TBase2).Name}");
                return (object)a.parameter as T;
            }

            internal bool CheckFirewallAttributeApplication(ExposeConfigurationAttribute attr)
            {
                // True when the service has no configs or none under this section name, meaning
                // the attribute may be applied.
                return info.Configs == null || !info.Configs.ContainsKey(attr.SectionName);
            }
        }

        private sealed class ServiceNameMatch
        {
            public ServiceInfo srv;

            internal bool Matches(HologramServiceDescriptor s)
            {
                // Ordinal, case-sensitive name comparison, unlike ServiceNameFilter below.
                return s.Name == srv.Name;
            }
        }

        private sealed class HoloServiceMatch
        {
            public HologramServiceDescriptor holoSrv;

            internal bool Matches(PrismServiceDescriptor s)
            {
                return s.Name == holoSrv.Name;
            }
        }

        private sealed class UsedFilesFilter
        {
            public HashSet<string> usedFiles;

            internal bool IsUsed(HoloFileInfo f)
            {
                // Matches by content hash rather than filename, so files with identical content
                // count as used together.
                return usedFiles.Contains(f.Hash);
            }
        }

        private sealed class OutputMonitor
        {
            public bool keepMonitorTaskAlive;
            public System.IO.StreamReader stdIO_Output;
            public System.IO.StreamReader stdIO_Error;
            public ServiceScope service;

            internal async Task MonitorOutput()
            {
                try
                {
                    string line;
                    // The single & evaluates both sides, so a line is read before the flag is
                    // checked and is dropped if the flag is false; a null reader yields null and
                    // ends the loop.
                    while ((line = stdIO_Output?.ReadLine()) != null & keepMonitorTaskAlive)
                    {
                        service.compilation.log.AddOutput(line);
                        // Channel 0 marks stdout; with no callback set, a completed task is
                        // awaited so the loop keeps going.
                        await (service.compilation.outputCB?.Invoke(0, line) ?? Task.CompletedTask);
                    }
                }
                catch { }
            }

            internal async Task MonitorError()
            {
                try
                {
                    string line;
                    // Skips empty or whitespace-only stderr lines and stops at end of stream or
                    // when the flag is cleared.
                    while ((line = stdIO_Error?.ReadLine()) != null & keepMonitorTaskAlive)
                    {
                        if (string.IsNullOrWhiteSpace(line))
                            continue;
                        service.compilation.log.AddOutput("ERROR (std.err) *** " + line);
                        // Channel 1 marks stderr, while the log line gets the error prefix.
                        await (service.compilation.outputCB?.Invoke(1, line) ?? Task.CompletedTask);
                    }
                }
                catch { }
            }
        }

        private sealed class ApiMethodScope
        {
            public Dictionary<string, MethodDefinition> apiMethods;
            public string moduleName;
            public ServiceScope service;

            internal void CollectApiMethods(TypeDefinition at)
            {
                // Errors found while collecting are reported through the log delegate instead of
                // being thrown.
                var apis = _Exts.CollectAPIMethods(at, service.compilation.log.AddErrorDel, false);
                lock (apiMethods)
                {
                    foreach (var ap in apis)
                        apiMethods[ap.Key] = ap.Value;
                }
            }

            internal void AssertAttributesMatch<T>(Func<T, T, bool> deepExamination, bool inherit, ref ApiMethodMapping md, ref ParameterMapping param) where T : Attribute
            {
                var mdA = _Exts.GetCustomAttribute2<T>(param.apiParameter, inherit);
                var mdB = _Exts.GetCustomAttribute2<T>(param.bodyParameter, inherit);
                // Short attribute name used only in the error messages below.
                var pretty = typeof(T).Name.RemoveLast("Attribute", true);

                // None have the attributes.. return.
                if (mdA == null && mdB == null)
                    return;

                // Exactly one of the API and body parameters carries the attribute.
                if ((mdA == null && mdB != null) || (mdA != null && mdB == null))
                {
                    service.compilation.log.AddError($"[{pretty}] attribute must match for api<->implementation ({service.serviceName}/{moduleName}/{md.method.Name}:{param.bodyParameter.Name})");
                    return;
                }
                // The optional deep comparison runs only when both sides have the attribute.
                if (deepExamination != null && !deepExamination(mdA, mdB))
                {
                    service.compilation.log.AddError($"[{pretty}] attribute parameters must match for api<->implementation ({service.serviceName}/{moduleName}/{md.method.Name}:{param.bodyParameter.Name})");
                }
            }
        }

        private sealed class TemplateFilter
        {
            public HashSet<string> implTempl;

            internal bool IsNotImplemented(string t)
            {
                // True for template names absent from the implemented set.
                return !implTempl.Contains(t);
            }
        }

        private sealed class FileCollector
        {
            public string assemblyRootDir;
            public List<(string, HoloFileInfo)> filesInfos;
            public CompilationScope compilation;

            internal async ValueTask AddFile(string fname, CancellationToken ct)
            {
                // Separators are normalised to backslashes so the wwwroot prefix check below works
                // for paths built with either separator.
                var relativeName = fname.RightOf(assemblyRootDir, 1, true, true).Replace('/', '\\');
                // In reactor-debugger mode only files under wwwroot are collected; all others
                // return without being added.
                if (compilation.isReactorDebugger && !relativeName.StartsWith("wwwroot\\", StringComparison.Ordinal))
                    return;
                var fileInfo = new HoloFileInfo
                {
                    Filename = relativeName,
                    FileSize = new System.IO.FileInfo(fname).Length,
                };
                // A null hash throws with the file name, and the file is never added to the list.
                fileInfo.Hash = await FileHashing.ComputeFileHashAsync(fname) ?? throw new NullReferenceException("Could not compute hash for file '" + fname + "' (file may be missing or locked)");
                // Stored as a pair of the absolute path and its relative descriptor.
                lock (filesInfos)
                    filesInfos.Add((fname, fileInfo));
            }
        }

        private sealed class ServiceNameFilter
        {
            public string projDefServ;

            internal bool Matches(PrismServiceDescriptor i)
            {
                // Case-insensitive match of the project's default service against the descriptor
                // name.
                return projDefServ.Equals(i.Name, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
