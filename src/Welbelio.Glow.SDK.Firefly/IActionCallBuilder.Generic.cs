/*
 * Defines a fluent builder for one remote action call whose reply is typed as TResp. Each
 * configuration method returns the builder, so calls chain. The options cover remote exception
 * handling, cancellation, progress callbacks, headers, response caching, timeouts, service tags,
 * allowed result types and a Polly resilience policy. InvokeAsync runs the call and yields a
 * Task<TResp>, and GetAwaiter lets code await the builder directly.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipelines;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using MessagePack;
using Microsoft.Extensions.Configuration;
using System.Collections;
using Microsoft.Extensions.Primitives;
using Polly;
using Polly.Registry;
using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;
namespace Welbelio.Glow.SDK.Firefly {
  /// <summary>
  /// Extends the non-generic builder, so the action, the argument arrays, the broadcast flag and
  /// the operation id can be read from the same object.
  /// </summary>
  public interface IActionCallBuilder<TResp> : Welbelio.Glow.SDK.Firefly.IActionCallBuilder {
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> IgnoreRemoteExceptions();
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> IncludeRemoteExceptions();
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> IncludeRemoteExceptions(bool includeExceptions);
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> OnRemoteException(Action<IPhotonException> handler);
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> WithCancellationToken(System.Threading.CancellationToken token);
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> WithProgressReportCB(InteropProgressReportCallbackDelegate callback);
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> WithHeader(string key,StringValues value);
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> WithHeaders(IEnumerable<KeyValuePair<string,StringValues>> items);
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> WithResponseCacheTimeout(TimeSpan? timeout,string requestCacheKey);
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> WithTimeout(TimeSpan? timeout);
    /// <summary>
    /// TTag is constrained to ServiceTagAttribute, so the kind of tag is chosen by the attribute
    /// type and only its value is passed as a string.
    /// </summary>
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> WithServiceTag<TTag>(string value)
    where TTag : ServiceTagAttribute
    ;
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> AllowedResultTypes(ISet<Type> types);
    Welbelio.Glow.SDK.Firefly.IActionCallBuilder<TResp> WithResiliencePolicy(IAsyncPolicy<TResp> policy);
    System.Threading.Tasks.Task<TResp> InvokeAsync();
    System.Runtime.CompilerServices.TaskAwaiter<TResp> GetAwaiter();
  }
}
