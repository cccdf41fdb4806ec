namespace Welbelio.Glow.SDK.AspAdapter;

/// <summary>
/// Response body buffer the response wrapper creates; the host recognizes it and turns its content
/// back into a plain byte body.
/// </summary>
public sealed class AspAdapterResponseBodyLimitedMemoryStream : LimitedMemoryStream {
	public AspAdapterResponseBodyLimitedMemoryStream(int maxLength) : base(maxLength) {
	}
}
