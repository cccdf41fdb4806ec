namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// A named push topic whose messages are of type TMsg. A default instance has no name and is
/// rejected by the push calls.
/// </summary>
public readonly struct PushTopic<TMsg>
{
    public string TopicName { get; }

    public PushTopic(string TopicName)
    {
        this.TopicName = TopicName;
    }
}

/// <summary>
/// A named push topic for calls: the client answers a TRequest with a TResponse.
/// </summary>
public readonly struct PushTopic<TRequest, TResponse>
{
    public string TopicName { get; }

    public PushTopic(string TopicName)
    {
        this.TopicName = TopicName;
    }
}
