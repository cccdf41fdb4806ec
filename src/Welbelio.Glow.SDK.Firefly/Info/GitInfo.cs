/*
 * Carries four source-control strings that are set once through the four-argument constructor and
 * are only read after that.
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
  /// <summary>
  /// Immutable source-control details for the build. No value is validated.
  /// </summary>
  public class GitInfo {
    /// <summary>
    /// Parameter names match the field names, so each assignment needs "this." to reach the field
    /// instead of the parameter. The argument order is repository, origin, branch, commit.
    /// </summary>
    public GitInfo(string RepositoryName,string Origin,string Branch,string CommitId){
      (this.RepositoryName)=(RepositoryName);
      (this.Origin)=(Origin);
      (this.Branch)=(Branch);
      (this.CommitId)=(CommitId);
    }

    /// <summary>
    /// No source-control details: every value null (SwaggerGen Cli).
    /// </summary>
    public GitInfo() : this(null, null, null, null) {
    }

    /// <summary>
    /// These fields are readonly, so only a constructor can assign them, and any of them may be
    /// null.
    /// </summary>
    public readonly string RepositoryName;
    public readonly string Origin;
    public readonly string Branch;
    public readonly string CommitId;
  }
}
