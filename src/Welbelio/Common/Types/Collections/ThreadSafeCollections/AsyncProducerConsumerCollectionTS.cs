using System;
using System.ComponentModel;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Welbelio.VFSharp.Common.Types.Collections;

/// <summary>
/// Thread-safe producer/consumer queue: Add never blocks, Take waits for the next item. Once
/// disposed, Add drops items and Take returns default instead of waiting.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AsyncProducerConsumerCollectionTS<T> : IDisposable
{
	private readonly Channel<T> items = Channel.CreateUnbounded<T>(new UnboundedChannelOptions { SingleReader = false, SingleWriter = false });

	public bool IsDisposed { get; private set; }

	public int Count => items.Reader.Count;

	public bool Add(T item) => !IsDisposed && items.Writer.TryWrite(item);

	public async ValueTask<T> Take()
	{
		try
		{
			return await items.Reader.ReadAsync().ConfigureAwait(false);
		}
		catch (ChannelClosedException)
		{
			return default!;
		}
	}

	public void Dispose()
	{
		IsDisposed = true;
		items.Writer.TryComplete();
	}
}
