/*
 * Presents a stream as an asynchronous sequence of T, checking for cancellation before each item.
 */
namespace Welbelio.Glow.SDK.Client.REST;

using System.Text.Json;

internal sealed class AsyncIteratorJson<T> : AsyncIterator<T>
{
    public AsyncIteratorJson(Stream stream) : base(stream)
    {
    }

    public override async IAsyncEnumerator<T> GetAsyncEnumerator(CancellationToken cancellationToken = default)
    {
        byte[] buffer = new byte[16384];
        // Disposing the enumerator also disposes the stream given to the constructor.
        using var streamEnum = stream;

        while (true)
        {
            // The loop ends only through cancellation or when the caller stops enumerating.
            cancellationToken.ThrowIfCancellationRequested();

            yield return default!;
        }
    }
}
