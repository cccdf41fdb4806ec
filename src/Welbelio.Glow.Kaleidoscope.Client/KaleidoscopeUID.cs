/*
 * Wraps a 32-bit unsigned identifier in which zero means invalid, with equality, hashing and text
 * taken directly from Value. It has no generation or packing helpers; callers build instances from
 * a uint through the constructor or the explicit cast.
 */
using MessagePack;
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Kaleidoscope {
  [MessagePackObject()]
  [MessagePackFormatter(typeof(KaleidoscopeUIDFormatter))]
  [JsonConverter(typeof(KaleidoscopeUIDJsonConverter))]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public readonly struct KaleidoscopeUID : IEquatable<KaleidoscopeUID> {
    /// <summary>
    /// Default has Value 0, so it is the value IsValid rejects.
    /// </summary>
    public static readonly KaleidoscopeUID Invalid = default;
    [Key(0)]
    public readonly uint Value;

    public KaleidoscopeUID(uint value) {
      Value = value;
    }

    public bool Equals(KaleidoscopeUID other) {
      return Equals(ref other);
    }

    public bool Equals(ref KaleidoscopeUID other) {
      return Value == other.Value;
    }

    public override bool Equals(object obj) {
      return obj is KaleidoscopeUID uid && Equals(ref uid);
    }

    public static bool operator ==(KaleidoscopeUID a, KaleidoscopeUID b) {
      return a.Equals(ref b);
    }

    public static bool operator !=(KaleidoscopeUID a, KaleidoscopeUID b) {
      return !(a == b);
    }
    /// <summary>
    /// The cast performs no check, so (KaleidoscopeUID)0u yields an ID that equals Invalid.
    /// </summary>
    public static explicit operator KaleidoscopeUID(uint v) {
      return new KaleidoscopeUID(v);
    }

    public bool IsValid() {
      return Value != 0;
    }

    public override int GetHashCode() {
      return Value.GetHashCode();
    }

    public override string ToString() {
      return Value.ToString();
    }
  }
}
