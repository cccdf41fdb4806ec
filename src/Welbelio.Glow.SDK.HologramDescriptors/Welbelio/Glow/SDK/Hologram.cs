/*
 * Defines the MessagePack-serialized Hologram root, its file size limit in bytes, and a shallow
 * copy.
 */
using System.Diagnostics.CodeAnalysis;


using Welbelio.Glow.SDK.HologramDescriptors;

using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.SDK;

[MessagePackObject]
public sealed partial class Hologram {

    public const int MaxHologramFileSizeMB = 100;
    public const int MaxHologramFileSize = MaxHologramFileSizeMB * 1024 * 1024; //100MB


    /// <summary>
    /// Lists, dictionaries and nested descriptors stay shared between the copy and the original.
    /// </summary>
    public Hologram ShallowClone() {
        return MemberwiseClone() as Hologram;
    }
}
