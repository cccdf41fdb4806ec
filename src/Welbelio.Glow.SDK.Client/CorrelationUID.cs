/*
 * Wraps an int identifier in a value type that MessagePack can serialize, with equality, hashing
 * and text all based on that one number. Every equality path, whether typed, boxed or by operator,
 * ends in Equals(ref), which compares Value alone. Zero marks an invalid id.
 */
using System;
using MessagePack;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.SDK.Client
{
    [MessagePack.MessagePackObject(keyAsPropertyName: false)]
    public struct CorrelationUID : IEquatable<CorrelationUID>
    {
        /// <summary>
        /// This is the default struct with Value 0, so IsValid returns false for it and for any
        /// uninitialized CorrelationUID.
        /// </summary>
        public static readonly CorrelationUID Invalid = new();

        /// <summary>
        /// Key 0 is the only member key, so Value is the sole serialized field.
        /// </summary>
        [MessagePack.Key(0)]
        public int Value { get; set; }

        public CorrelationUID(int value)
        {
            Value = value;
        }

        public bool Equals(CorrelationUID other)
        {
            return Equals(ref other);
        }

        public bool Equals(ref CorrelationUID other)
        {
            if (Value == other.Value)
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            // Null or any other type, including a boxed int with the same number, returns false.
            if (obj is CorrelationUID)
            {
                CorrelationUID other = (CorrelationUID)obj;
                return Equals(ref other);
            }
            return false;
        }

        public static bool operator ==(CorrelationUID a, CorrelationUID b)
        {
            return a.Equals(ref b);
        }

        public static bool operator !=(CorrelationUID a, CorrelationUID b)
        {
            return !(a == b);
        }

        public bool IsValid()
        {
            return (this.Value != 0);
        }


        /// <summary>
        /// Returning Value itself keeps equal ids on equal hashes, e.g. 7 hashes to 7.
        /// </summary>
        public override int GetHashCode()
        {
            return Value;
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }
    }
}
