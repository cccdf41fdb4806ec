/*
 * Lets view models send typed requests, open new channels and register listeners, each with a
 * regular and a system variant.
 */
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using System.ComponentModel;
using Cronos;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IChannel
{
    /// <summary>
    /// The response type must be a class. The timeout, the cancellation token and the progress
    /// callback are all optional.
    /// </summary>
    ValueTask<TResp> SendRequestAsync<TResp>(object request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, CommonRPCChannel.OnRequestProgressReceivedDelegate? progressReportCB = null)
        where TResp : class;

    ValueTask<TResp> SendSystemRequestAsync<TResp>(object request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, CommonRPCChannel.OnRequestProgressReceivedDelegate? progressReportCB = null)
        where TResp : class;

    /// <summary>
    /// TChannel must derive from Channel and have a public parameterless constructor. ErrorCode and
    /// ErrorMessage are optional AsyncRef holders passed through to the implementation.
    /// </summary>
    Task<TChannel> CreateNewChannelAsync<TChannel>(object Request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, ISerializer? NewChannelSerializer = null, AsyncRef<int> ErrorCode = null, AsyncRef<string> ErrorMessage = null)
        where TChannel : Channel, new();

    Task<TChannel> CreateNewSystemChannelAsync<TChannel>(object Request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, ISerializer? NewChannelSerializer = null, AsyncRef<int> ErrorCode = null, AsyncRef<string> ErrorMessage = null)
        where TChannel : Channel, new();

    void AddListener(IChannelEventListener listener);

    void RemoveListener(IChannelEventListener listener);
}
