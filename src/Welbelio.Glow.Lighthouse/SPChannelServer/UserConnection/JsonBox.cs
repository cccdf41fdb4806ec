namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

/// <summary>
/// Wraps one value so it serializes as a JSON object ({"Value": ...}) instead of a bare value, as
/// the data of a timeline entry value (qSpaceChannel.5: service group id).
/// </summary>
internal sealed class JsonBox<T>(T value)
{
    public T Value { get; set; } = value;
}
