/*
 * Declares the delegate form of one middleware step: it receives the chain to continue with, the
 * action context and the metadata list, and returns a Task. Its parameters match InvokeAsync as
 * MapMiddleware implements it, though that method returns a ValueTask.
 */
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipelines;
using System.Linq.Expressions;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Security.Claims;
using System.Threading.RateLimiting;
using System.Threading.Tasks;
using MessagePack;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.Middleware;
using Welbelio.Glow.SDK.Photons;
namespace Welbelio.Glow.SDK.Firefly {
  public delegate System.Threading.Tasks.Task AnonymousMiddlewareHandler(IMiddlewareChain chain,IActionContext context,System.Collections.Generic.IReadOnlyList<IMiddlewareMetadata> metadata);
}
