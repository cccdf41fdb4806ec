/*
 * A registered queue consumer can add or remove exchange bindings, accept or reject incoming
 * stream requests, and pause delivery with Freeze and resume it with Thaw.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Fiber;

public interface IQueueConsumer : IAsyncDisposable
{
  public Task<bool> BindQueue(string Exchange, string[] RoutingKeys);
  public Task<bool> UnbindQueue(string Exchange, string[] RoutingKeys);

  public object RejectStream(object Response);
  public object AcceptStream(object Response, StreamingDirection Direction, object Context, Func<object, Stream, CancellationToken, Task> NewStreamHandler, TimeSpan? Timeout = default, long? Length = default);

  public Task Freeze();
  public Task Thaw();
}
