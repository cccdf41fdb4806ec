/*
 * Identifies the quantum space an instance runs in by its name, numeric id and QuantumSpaceTypes
 * value, together with a byte seed. The main constructor stores its own array copy of the seed, so
 * later changes to the caller's array do not reach DataSeed.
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
  public class QuantumSpaceInfo {
    public QuantumSpaceInfo(string Name,long Id,Welbelio.Glow.SDK.QuantumSpaceTypes Type,byte[] DataSeed){
      (this.Name)=(Name);
      (this.Id)=(Id);
      (this.Type)=(Type);
      (this.DataSeed)=((((((DataSeed)==(null))?((null)):(((IEnumerable<System.Byte>)(DataSeed))?.ToArray<byte>()))))??(((new byte[4096]))));
    }

    /// <summary>
    /// Without a data seed, so a zeroed 4096-byte seed is used (SwaggerGen Cli).
    /// </summary>
    public QuantumSpaceInfo(string Name,long Id,Welbelio.Glow.SDK.QuantumSpaceTypes Type) : this(Name, Id, Type, null) {
    }

    public readonly string Name;
    public readonly long Id;
    public readonly Welbelio.Glow.SDK.QuantumSpaceTypes Type;
    /// <summary>
    /// Never null after either constructor, since both go through the null replacement.
    /// </summary>
    public readonly byte[] DataSeed;
  }
}
