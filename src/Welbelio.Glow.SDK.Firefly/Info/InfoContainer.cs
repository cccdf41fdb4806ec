/*
 * Groups the six info records that describe a running instance: entity, quantum space,
 * compilation, service, git and deployment details. The constructor stores each reference as
 * given, with no null checks and no copies, so the container shares the objects the caller passed
 * in.
 */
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
  public class InfoContainer {
    /// <summary>
    /// Each parameter has a distinct type, so the compiler rejects arguments given in the wrong
    /// order.
    /// </summary>
    public InfoContainer(Welbelio.Glow.SDK.Firefly.Info.FireflyInfo Firefly,Welbelio.Glow.SDK.Firefly.Info.QuantumSpaceInfo QuantumSpace,Welbelio.Glow.SDK.Firefly.Info.HologramInfo Hologram,Welbelio.Glow.SDK.Firefly.Info.ServiceInfo Service,Welbelio.Glow.SDK.Firefly.Info.GitInfo Git,Welbelio.Glow.SDK.Firefly.Info.DeploymentInfo Deployment){
      (this.Firefly)=(Firefly);
      (this.QuantumSpace)=(QuantumSpace);
      (this.Hologram)=(Hologram);
      (this.Service)=(Service);
      (this.Git)=(Git);
      (this.Deployment)=(Deployment);
    }

    public readonly Welbelio.Glow.SDK.Firefly.Info.FireflyInfo Firefly;
    public readonly Welbelio.Glow.SDK.Firefly.Info.QuantumSpaceInfo QuantumSpace;
    public readonly Welbelio.Glow.SDK.Firefly.Info.HologramInfo Hologram;
    public readonly Welbelio.Glow.SDK.Firefly.Info.ServiceInfo Service;
    public readonly Welbelio.Glow.SDK.Firefly.Info.GitInfo Git;
    public readonly Welbelio.Glow.SDK.Firefly.Info.DeploymentInfo Deployment;
  }
}
