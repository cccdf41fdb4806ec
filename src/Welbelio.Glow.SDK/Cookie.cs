/*
 * Holds cookie settings for MessagePack and .NET serialization: domain, path, expiry, max age,
 * flags and value. Domain, path and SameSite are interned when deserialized. A new cookie starts
 * with HttpOnly true and SameSite "lax".
 */
using MessagePack;
using MessagePack.Formatters;


namespace Welbelio.Glow.SDK;

[SafeType]
[Serializable]
[MessagePackObject]
[HideApiDocumentation]
public sealed class Cookie : ICookie
{
   [Key(0)][MessagePackFormatter(typeof(StringInterningFormatter))] public string? Domain { get; set; }
   [Key(1)][MessagePackFormatter(typeof(StringInterningFormatter))] public string? Path { get; set; }
   [Key(2)] public DateTimeOffset? Expires { get; set; }

   /// <summary>
   /// Gets or sets a value that indicates whether a cookie is accessible by client-side script.
   /// </summary>
   [Key(4)] public bool HttpOnly { get; set; } = true;

   [Key(3)] public bool Secure { get; set; }
   /// <summary>
   /// The encoded position follows the Key number, not the declaration order, so SameSite sits at
   /// 8, after Value at 7.
   /// </summary>
   [Key(8)][MessagePackFormatter(typeof(StringInterningFormatter))] public string? SameSite { get; set; } = "lax";
   [Key(5)] public TimeSpan? MaxAge { get; set; }
   [Key(6)] public bool IsEssential { get; set; }
   [Key(7)] public string? Value { get; set; }
}
