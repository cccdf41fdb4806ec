namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

/// <summary>
/// Standard messages the channel handlers send back in a failed response.
/// </summary>
internal static class SPC_StandardError
{
    public const string Access_Denied = "Access Denied. You are not authorized to perform this operation";
}
