/*
 * Carries an interop call's arguments as named PackedKeyValue entries plus an optional
 * DataFilterDescriptor. Keys 10 and 11 fill KeyBase 10 with KeyCount 2.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK
{
    [Serializable][MessagePackObject]
    public sealed class PhotonInteropRequest : PhotonRequest, IPhotonInteropRequest
    {
        protected const int KeyBase = 10;
        protected const int KeyCount = 2;

        [MessagePackObject]
        public struct PackedKeyValue
        {
            [Flags]
            public enum eFlags
            {
                None        = 0,
                IsPrimitive = 1,
                IsJson      = 2,
                IsMsgPack   = 4,

                // Other names the hosts use for the flags above.
                Primitive         = IsPrimitive,
                IsJsonElement     = IsJson,
                JSONSerialized    = IsJson,
                IsPacked          = IsMsgPack,
                MSGPackSerialized = IsMsgPack,
            }

            [Key(0)] public eFlags Flags { get; set; }
            [Key(1)] public object PrimitiveValue { get; set; }
            [Key(2)] public byte[] PackedValue { get; set; }
            [Key(3)] public Type   Type { get; set; }
        }

        [MessagePackObject]
        public class DataFilterDescriptor
        {
            [Key(0)] public byte[]    Where { get; set; }
            [Key(1)] public string    OrderBy { get; set; }
            [Key(2)] public bool      IsOrderByDescending { get; set; }
            /// <summary>
            /// Skip, Take and TakeLast are nullable, so an unset bound is kept distinct from zero.
            /// </summary>
            [Key(3)] public int?      Skip { get; set; }
            [Key(4)] public int?      Take { get; set; }
            [Key(5)] public int?      TakeLast { get; set; }
        }


        [Key(10)] public Dictionary<string, PackedKeyValue> Parameters { get; set; }
        [Key(11)] public DataFilterDescriptor Filter        { get; set; }
    }
}
