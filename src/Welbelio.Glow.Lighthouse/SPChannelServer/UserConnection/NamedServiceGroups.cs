namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

/// <summary>
/// A service name paired with the service groups it belongs to (built per service when the
/// services of a space are matched to their groups).
/// </summary>
internal sealed class NamedServiceGroups<TName, TGroups>
{
    public readonly TName Name;
    public readonly TGroups ServiceGroups;

    public NamedServiceGroups(TName name, TGroups groups)
    {
        Name = name;
        ServiceGroups = groups;
    }
}
