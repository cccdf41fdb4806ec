/*
 * Bundles a service name, its host environment, source-control details and a seed byte array, and
 * stamps the start time when each instance is created.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipelines;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using MessagePack;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Security.Cryptography;
using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Photons;
namespace Welbelio.Glow.SDK.Firefly.Info {
  /// <summary>
  /// Service description. StartTime is captured in UTC when this instance is constructed.
  /// </summary>
  public class ServiceInfo {
    /// <summary>
    /// DataSeed is copied through ToArray, so later edits to the caller's array do not reach this
    /// instance. A null seed is replaced with a new 4096-byte array.
    /// </summary>
    public ServiceInfo(string Name,IHostEnvironment Environment,byte[] DataSeed,Welbelio.Glow.SDK.Firefly.Info.GitInfo Git){
      (this.Name)=(Name);
      (this.Environment)=(Environment);
      (this.DataSeed)=((((((DataSeed)==(null))?((null)):(((IEnumerable<System.Byte>)(DataSeed))?.ToArray<byte>()))))??(((new byte[4096]))));
      (this.Git)=(Git);
    }
    /// <summary>
    /// Reads through to Environment, so it throws if Environment was null.
    /// </summary>
    public string EnvironmentName=>(Environment.EnvironmentName);

    public readonly string Name;
    public readonly IHostEnvironment Environment;
    public readonly Welbelio.Glow.SDK.Firefly.Info.GitInfo Git;
    public readonly byte[] DataSeed;
    /// <summary>
    /// The field initializer runs before the constructor body, so the value is fixed once per
    /// instance and does not advance.
    /// </summary>
    public readonly System.DateTime StartTime=(System.DateTime.UtcNow);
  }
}
