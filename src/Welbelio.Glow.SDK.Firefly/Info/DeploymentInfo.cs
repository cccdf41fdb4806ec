/*
 * Holds the deployment a running build belongs to: a numeric id, an unsigned version number and
 * the deploy timestamp. All three are readonly fields that the constructor sets once, passing the
 * values through without checks.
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
  public class DeploymentInfo {
    public DeploymentInfo(long DeploymentId,ulong DeploymentVersion,System.DateTime DeployTimestamp){
      (this.DeploymentId)=(DeploymentId);
      (this.DeploymentVersion)=(DeploymentVersion);
      (this.DeployTimestamp)=(DeployTimestamp);
    }

    public readonly long DeploymentId;
    /// <summary>
    /// Unsigned, so unlike DeploymentId it cannot hold a negative value.
    /// </summary>
    public readonly ulong DeploymentVersion;
    public readonly System.DateTime DeployTimestamp;
  }
}
