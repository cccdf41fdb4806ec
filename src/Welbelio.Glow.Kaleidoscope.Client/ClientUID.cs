/*
 * Wraps a 32-bit unsigned client identifier in which zero means "no client". Equality, hashing and
 * text output all come straight from Value, so two instances with the same number are
 * interchangeable. Generate produces random nonzero identifiers, and the Pack/UnPack pairs write
 * and read a single uint, either through a Stream or into a byte span at a caller-held offset.
 */
using MessagePack;
using Welbelio.Cryptography;
using System;
using System.ComponentModel;
using System.IO;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Kaleidoscope {
  [MessagePackObject()]
  [MessagePackFormatter(typeof(ClientUIDFormatter))]
  [JsonConverter(typeof(ClientUIDJsonConverter))]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public readonly struct ClientUID : IEquatable<ClientUID> {
    /// <summary>
    /// The default struct has Value 0, which IsValid rejects, so any zero-initialized ClientUID
    /// equals Invalid.
    /// </summary>
    public static readonly ClientUID Invalid = default;
    [Key(0)]
    public readonly uint Value;

    /// <summary>
    /// Size of the packed form: one uint, so 4 bytes.
    /// </summary>
    public const int PackSize = sizeof(uint);

    [JsonConstructor]
    public ClientUID(uint value) {
      Value = value;
    }

    public bool Equals(ClientUID other) {
      return Equals(ref other);
    }

    /// <summary>
    /// All equality members and both operators funnel into this single comparison of Value.
    /// </summary>
    public bool Equals(ref ClientUID other) {
      return Value == other.Value;
    }

    public override bool Equals(object obj) {
      return obj is ClientUID uid && Equals(ref uid);
    }

    public static bool operator ==(ClientUID a, ClientUID b) {
      return a.Equals(ref b);
    }

    public static bool operator !=(ClientUID a, ClientUID b) {
      return !(a == b);
    }

    public bool IsValid() {
      return Value != 0;
    }

    public override int GetHashCode() {
      return Value.GetHashCode();
    }

    /// <summary>
    /// Returns Value unchanged; for example, an ID of 42 yields 42.
    /// </summary>
    public uint GetDeterministicHashCode() {
      return Value;
    }

    public override string ToString() {
      return Value.ToString();
    }

    /// <summary>
    /// A random draw of 0 would equal Invalid, so the loop retries until it gets a nonzero value
    /// and the result always passes IsValid.
    /// </summary>
    public static ClientUID Generate() {
      uint id;
      do {
        id = Cryptography.Tools.GenerateRandomUInt32();
      } while (id == 0);
      return new ClientUID(id);
    }

    public void Pack<TStream>(TStream stream) where TStream : Stream {
      stream.WriteUInt32(Value);
    }
    public void Pack(Span<byte> stream, ref int offset) {
      stream.WriteUInt32(ref offset, Value);
    }

    public static ClientUID UnPack<TStream>(TStream stream) where TStream : Stream {
      return new ClientUID(stream.ReadUInt32());
    }
    public static ClientUID UnPack(ReadOnlySpan<byte> stream, ref int offset) {
      return new ClientUID(stream.ReadUInt32(ref offset));
    }

  }
}
