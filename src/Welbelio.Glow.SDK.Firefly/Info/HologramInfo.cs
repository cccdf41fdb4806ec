/*
 * Records how the build was compiled: the compiler version string and the compile timestamp, both
 * set by the constructor.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipelines;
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
  public class HologramInfo {
    public HologramInfo(string CompilerVersion,System.DateTime CompileTimestamp){
      (this.CompilerVersion)=(CompilerVersion);
      (this.CompileTimestamp)=(CompileTimestamp);
    }
    public readonly long DeploymentId;

    public readonly string CompilerVersion;
    /// <summary>
    /// Unlike CompilerVersion, this field is not readonly and can be reassigned after construction.
    /// </summary>
    public System.DateTime CompileTimestamp;
  }
}
