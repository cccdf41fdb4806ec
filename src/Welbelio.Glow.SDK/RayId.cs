/*
 * Defines a 128-bit identifier made of two 64-bit nonces, with value equality, a hash and a fixed
 * 32-character lowercase hex text form that TryParse reads back. Generate builds the first nonce
 * from a timestamp mixed with a process-wide code. It takes the second from a shared counter
 * advanced with Interlocked, so ids from one process differ by counter even within the same
 * millisecond. _initRayIdCode folds a seed string into that code, which changes the first nonce of
 * ids generated afterwards.
 */
namespace Welbelio.Glow.SDK;

using MessagePack;
using Welbelio.Glow.SDK.Photons.Internal;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

[MessagePackObject]
public struct RayId : IEquatable<RayId>
{
    public static readonly RayId MaxValue = new()
    {
        Nonce1 = ulong.MaxValue,
        Nonce2 = uint.MaxValue,
    };

    // two nonces of 16 hex chars each = 32 chars
    public const int MaxStringLength = sizeof(ulong) * 4;


    private static ulong rayIdCode = (ulong)new Random().NextInt64();
    /// <summary>
    /// The counter starts from a random non-negative int in the low bits, ORed with another random
    /// value shifted left by 32; both generators are seeded from rayIdCode.
    /// </summary>
    private static long idCnt = new Random((int)rayIdCode).Next() | 
        ((long)new Random(new Random((int)rayIdCode).Next()).Next()) << MaxStringLength;

    [Key(0)] public ulong Nonce1 { get; set; }
    [Key(1)] public ulong Nonce2 { get; set; }
    public static readonly string NullString = new RayId().ToString();

    public bool IsValid()
    {
        return Nonce1 != 0 && Nonce2 != 0;
    }

    public override bool Equals(object obj)
    {
        return (obj is RayId x) && Equals(ref x);
    }

    public bool Equals(RayId other)
    {
        return Equals(ref other);
    }

    public bool Equals(ref RayId other)
    {
        return this.Nonce1 == other.Nonce1
            && this.Nonce2 == other.Nonce2;
    }

    public override int GetHashCode()
    {
        // Each nonce is multiplied by 357 and truncated to its low 32 bits before the two results
        // are XORed.
        return ((int)(Nonce1 * 357u)) ^ ((int)(Nonce2 * 357u));
    }

    public static bool operator ==(RayId left, RayId right)
    {
        return left.Equals(ref right);
    }

    public static bool operator !=(RayId left, RayId right)
    {
        return !left.Equals(ref right);
    }

    public static RayId TryParseOrDefault(ReadOnlySpan<char> span)
    {
        TryParse(ref span, out RayId rayId);
        return rayId;
    }

    public static bool TryParse(ReadOnlySpan<char> span, out RayId rayId)
    {
        return TryParse(ref span, out rayId);
    }

    public static bool TryParse(ref ReadOnlySpan<char> span, out RayId rayId)
    {
        // rayId is written even on failure: if only the second half fails to parse, Nonce1 already
        // holds the parsed first half.
        rayId = new RayId();
        if (span.Length != MaxStringLength)
        {
            return false;
        }

        
        if (!ulong.TryParse(span.Slice(0, sizeof(ulong) * 2).ToString(), NumberStyles.HexNumber, null, out var nonce1))
        {
            return false;
        }

        rayId.Nonce1 = nonce1;
        // In the ref overload this moves the caller's span past the first 16 characters.
        span = span.Slice(sizeof(ulong) * 2);


        if (!ulong.TryParse(span.Slice(0, sizeof(ulong) * 2).ToString(), NumberStyles.HexNumber, null, out var nonce2))
        {
            return false;
        }

        rayId.Nonce2 = nonce2;
        return true;
    }

    private static void writer(ref Span<char> _span, string str, ref int pos)
    {
        str.AsSpan().CopyTo(_span[pos..]);
        pos += str.Length;
    }

    public string BuildString()
    {
        int _pos = 0;
        // x16 pads to 16 lowercase hex digits, so 255 becomes 00000000000000ff and the two halves
        // fill exactly 32 characters.
        string Nonce1_str = this.Nonce1.ToString("x16");
        string Nonce2_str = this.Nonce2.ToString("x16");

        Span<char> span = stackalloc char[MaxStringLength];
        writer(ref span, Nonce1_str, ref _pos);
        writer(ref span, Nonce2_str, ref _pos);

        return span.ToString();
    }

    public override string ToString()
    {
        return BuildString();
    }

    internal static void _initRayIdCode(string seed)
    {
        var tCode = rayIdCode;
        if (seed != null)
        {
            foreach (var c in seed)
            {
                tCode = (tCode * 357u) ^ c;
            }
        }
        rayIdCode = rayIdCode ^ tCode;
    }

    public static RayId Generate()
    {
        var _idCnt = (ulong)Interlocked.Increment(ref idCnt);
        // Skips a counter value of zero after wraparound, so Nonce2 is not zero.
        if (_idCnt == 0)
        {
            _idCnt = (ulong)Interlocked.Increment(ref idCnt);
        }

        var newId = new RayId();

        ulong nonce1  = (ulong)TimespanEx.Get_UTC_Timestamp().MillisecondsL;
            // Copies the low 4 bits of the timestamp into its top 4 bits before mixing in
            // rayIdCode; a timestamp ending in hex 3 gets 3 XORed into its top hex digit.
            nonce1 ^= nonce1 << 60;
            nonce1 ^= rayIdCode;

        newId.Nonce1 = nonce1;
        newId.Nonce2 = _idCnt;

        return newId;
    }
}
