using System;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Tools;

/// <summary>
/// Plain HTTP(S) downloads.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class Http
{
	private static readonly HttpClient client = new();

	/// <summary>Downloads url into memory; throws InvalidDataException when it is longer than maxLength bytes.</summary>
	public static async Task<byte[]?> DownloadFile(string url, int maxLength, CancellationToken cancellationToken)
	{
		using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
		response.EnsureSuccessStatusCode();
		if (response.Content.Headers.ContentLength is long declared && declared > maxLength)
			throw new InvalidDataException($"Download of {url} is larger than {maxLength} bytes");

		await using var source = await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
		using var target = new MemoryStream();
		var buffer = new byte[81920];
		int read;
		while ((read = await source.ReadAsync(buffer, cancellationToken).ConfigureAwait(false)) > 0)
		{
			if (target.Length + read > maxLength)
				throw new InvalidDataException($"Download of {url} is larger than {maxLength} bytes");
			target.Write(buffer, 0, read);
		}
		return target.ToArray();
	}

	/// <summary>Downloads url into the file at destinationPath (created or overwritten).</summary>
	public static async Task DownloadFile(string url, string destinationPath, CancellationToken cancellationToken)
	{
		using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
		response.EnsureSuccessStatusCode();
		await using var source = await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
		await using var target = File.Create(destinationPath);
		await source.CopyToAsync(target, cancellationToken).ConfigureAwait(false);
	}

	/// <summary>Status code and body text of a finished request.</summary>
	public sealed class RequestResult
	{
		public System.Net.HttpStatusCode StatusCode;
		public string? ResponseBodyText;
	}

	/// <summary>Sends a GET to url and waits for the whole answer (status and body text).</summary>
	public static RequestResult RequestGET(string url)
	{
		using var response = client.GetAsync(url).GetAwaiter().GetResult();
		return new RequestResult()
		{
			StatusCode = response.StatusCode,
			ResponseBodyText = response.Content.ReadAsStringAsync().GetAwaiter().GetResult(),
		};
	}
}
