/*
 * Identifies an item as a RayId paired with a 32-bit nonce, and compares and hashes it by both
 * parts. Generate takes its nonces from one process-wide counter that starts at a random value and
 * skips zero, because IsValid requires a nonzero nonce. The id renders as the RayId string
 * followed by the nonce in eight hex digits, or as a traceparent header.
 */
using MessagePack;
using Welbelio.Glow.SDK.Photons.Internal;
using System;
using System.Threading;

namespace Welbelio.Glow.SDK
{
    [MessagePackObject]
    public struct PhotonId : IEquatable<PhotonId>
    {
        public static PhotonId None = default;

        public const int MaxPartialStringLength = 8;
        public const int MaxStringLength = 40;

        /// <summary>
        /// Shared by all Generate calls and advanced only through Interlocked, so concurrent calls
        /// get distinct values until the counter wraps.
        /// </summary>
        static int idCnt = new Random(new Random().Next()).Next();

        [Key(0)] public RayId RayId { get; set; }
        [Key(1)] public uint  Nonce { get; set; }

        public readonly static string NullString = ((PhotonId)default).ToString();
        public readonly static string NonceNullString = ((uint)0).ToString("x8").ToString();


        public bool IsValid()
        {
            return RayId.IsValid() && Nonce > 0;
        }

        public override bool Equals(object obj)
        {
            if(obj is PhotonId other)
                return Equals(ref other);
            else
                return false;
        }
        public bool Equals(PhotonId other)
        {
            return Equals(ref other);
        }
        public bool Equals(ref PhotonId other)
        {
            return RayId == other.RayId && Nonce == other.Nonce;
        }

        public override int GetHashCode()
        {
            return RayId.GetHashCode() * 357 ^ (int)(Nonce) * 357;
        }

        public static bool operator==(PhotonId left, PhotonId right)
        {
            return left.Equals(ref right);
        }
        public static bool operator!=(PhotonId left, PhotonId right)
        {
            return !left.Equals(ref right);
        }

        static void writer(ref Span<char> _span, string str, ref int pos)
        {
            str.AsSpan().CopyTo(_span.Slice(pos));
            pos += str.Length;
        }

        /// <summary>
        /// Writes the RayId string followed by the eight-hex-digit nonce into a buffer of
        /// MaxStringLength (40) characters; a RayId string longer than 32 characters makes the copy
        /// throw.
        /// </summary>
        public string BuildString(out string rayId)
        {
            rayId = RayId.BuildString();

            int pos = 0;
            var nonce = Nonce.ToString("x8");

            Span<char> span = stackalloc char[40];
            writer(ref span, rayId, ref pos);
            writer(ref span, nonce, ref pos);
            return span.ToString();
        }

        public override string ToString()
        {
            return BuildString(out var rayId);
        }

        public string ToPartialString()
        {
            return Nonce.ToString("x8");
        }

        public static PhotonId Generate()
        {
            return Generate(RayId.Generate());
        }

        public static PhotonId Generate(RayId rayId)
        {
            return Generate(ref rayId);
        }

        public static PhotonId Generate(ref RayId rayId)
        {
            // The int counter is cast to uint, so it runs through every uint value. When it steps
            // from -1 to 0, the zero is skipped and 1 is used instead.
            var N = (uint)Interlocked.Increment(ref idCnt);
            if(N == 0) N = (uint)Interlocked.Increment(ref idCnt);
            return new PhotonId { RayId = rayId, Nonce = N };
        }

        public string ToTraceParentHeader()
        {

            // Lays out the W3C traceparent format: version 00, a 32-digit trace id from Nonce1 and
            // then Nonce2, a 16-digit parent id made of eight zeros followed by this nonce, and
            // flags 01.
            var r1 = RayId.Nonce1.ToString("x16");
            var r2 = RayId.Nonce2.ToString("x16");
            var n1 = Nonce.ToString("x8");
            var n2 = 0.ToString("x8");

            int pos = 0;

            // "00-0000000000000000 0000000000000000-00000000 00000000-01"
            //  2+1 +16            +1+16            +1+8     +8+1=32+1+2  === 55
            Span<char> span = stackalloc char[55];
            writer(ref span, "00-", ref pos);
            writer(ref span, r1, ref pos);
            writer(ref span, r2, ref pos);
            writer(ref span, "-", ref pos);
            writer(ref span, n2, ref pos);
            writer(ref span, n1, ref pos);
            writer(ref span, "-01", ref pos);

            return span.ToString();
        }

    }
}
