/*
 * Exposes, read-only, what an action call carries: the reflected method being called, the names,
 * types and values of its arguments, whether it is a broadcast, and its operation id. The generic
 * IActionCallBuilder<TResp> extends it.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipelines;
using System.Net.WebSockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using MessagePack;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;
using Polly;
using Polly.Registry;
using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;
namespace Welbelio.Glow.SDK.Firefly {
  public interface IActionCallBuilder {
    System.Reflection.MethodInfo Action{get;}
    string[] ArgumentNames{get;}
    System.Type[] ArgumentTypes{get;}
    object[] ArgumentValues{get;}
    bool IsBroadcast{get;}
    string OperationId{get;}
  }
}
