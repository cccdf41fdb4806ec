/*
 * Describes the running entity: its id string, a Guid derived from that id, the raw version string
 * with its parsed System.Version, and a debugger flag. The constructor computes the Guid through
 * GenerateGUID and parses only the part of the version before the first '-'.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO;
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
using System.Text;
using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Photons;
namespace Welbelio.Glow.SDK.Firefly.Info {
  public class FireflyInfo {
    /// <summary>
    /// version must be non-null, and the text before its first '-' must parse as a System.Version;
    /// otherwise the constructor throws.
    /// </summary>
    public FireflyInfo(string entityID,string version,bool IsRunningInReactorDebugger){
      (this.EntityID)=(entityID);
      (this.EntityGUID)=(Welbelio.Glow.SDK.Firefly.Info.FireflyInfo.GenerateGUID(entityID));
      (this.VersionStr)=(version);
      (this.Version)=(System.Version.Parse(LeftOf(version,("-"))));
      (this.IsRunningInReactorDebugger)=(IsRunningInReactorDebugger);
    }
    /// <summary>
    /// Derives a deterministic Guid from a string. The seed's UTF-8 bytes are hashed with SHA-256
    /// and the first 16 hash bytes become the Guid, so equal seeds always give equal Guids, and a
    /// null seed hashes like an empty one.
    /// </summary>
    public static System.Guid GenerateGUID(string seed){
      byte[] hashBytes;
      using (SHA256 sha256=((SHA256.Create()))) {
        (hashBytes)=((sha256.ComputeHash((Encoding.UTF8.GetBytes(((seed)??(string.Empty)))))).Take<byte>((16)).ToArray());
      }
      var data=(hashBytes);
      {
        var versionByte=((data[7]));
        // 80 is 0x50, so the low four bits are kept and the high nibble is set to 5; this byte
        // leads the third group of the Guid's text form.
        var versionValue=(((System.Byte)(((80)|((15)&(versionByte))))));
        (data[7])=((versionValue));
      }
      {
        var variantByte=((data[8]));
        // 640 is 0x280 and the byte cast keeps only 0x80, so the top two bits become 10 and the
        // low six bits stay; this byte leads the fourth text group.
        var variantValue=(((System.Byte)(((640)|((63)&(variantByte))))));
        (data[8])=((variantValue));
      }
      return new Guid(data);
    }
    /// <summary>
    /// Returns the text before the first seperator, or the whole string when there is none;
    /// "1.4.2-beta" with "-" gives "1.4.2".
    /// </summary>
    private static string LeftOf(string source,string seperator){
      int index=((source.IndexOf((seperator))));
      {
        if((((index)==((-1))))){
          return (source);
        }
      };
      return (source.Substring((0),(index)));
    }

    public readonly string EntityID;
    public readonly System.Guid EntityGUID;
    public readonly System.Version Version;
    public readonly string VersionStr;
    public readonly bool IsRunningInReactorDebugger;
  }
}
