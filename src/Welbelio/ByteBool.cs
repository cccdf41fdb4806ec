/*
 * Stores a boolean in one byte and converts implicitly to and from bool, reading any nonzero byte
 * as true and writing 1 or 0.
 */
using System.ComponentModel;

namespace Welbelio {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct ByteBool {
        byte _value;
        public bool Value {
            get {
                return _value != 0;
            }
            set {
                // Copies the byte from the static True or False instance, so the setter stores
                // only 1 or 0.
                _value = value ? True._value : False._value;
            }
        }
        public static implicit operator ByteBool(bool Value) {
            if (Value == false) return ByteBool.False;
            else return ByteBool.True;
        }
        public static implicit operator bool(ByteBool Value) {
            return Value._value != 0;
        }
        static public readonly ByteBool False = new ByteBool { _value = 0 };
        static public readonly ByteBool True = new ByteBool { _value = 1 };
    }
}
