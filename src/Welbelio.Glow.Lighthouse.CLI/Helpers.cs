using Welbelio.SPChannel.Channels;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using OpenChannel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel;

namespace Welbelio.Glow.Lighthouse.CLI;

/// <summary>
/// Lookups the command handlers share. Failures throw; the command runner in Program reports the
/// message.
/// </summary>
internal static class Helpers
{
    /// <summary>The id of the quantum space with this name, asked of the Lighthouse.</summary>
    internal static async Task<long> GetQuantumSpaceId(string qSpaceName)
    {
        var response = await Program.mainChannel.SendRequestAsync<qSpaceManagement.GetInfo.Response>(
            new qSpaceManagement.GetInfo.Request() { ByName = qSpaceName }).ConfigureAwait(false);

        if (response?.IsSuccess != true || response.Info is null)
            throw new Exception("Could not find quantum space '" + qSpaceName + "'" + response?.Message?.WrapIfNotNull(" ( ", " )"));

        return response.Info.Id;
    }

    /// <summary>Opens a channel to the quantum space with this id; the caller disposes it.</summary>
    internal static async Task<AsyncChannel> OpenQuantumSpaceChannel(long qSpaceId)
    {
        var errorMessage = new AsyncRef<string>();
        var errorCode = new AsyncRef<int>();
        var channel = await Program.mainChannel.CreateNewChannelAsync<AsyncChannel>(
            new OpenChannel.Request() { Id = qSpaceId }, ErrorCode: errorCode, ErrorMessage: errorMessage).ConfigureAwait(false);

        if (channel is null)
            throw new Exception($"Could not open quantum space channel ({errorCode.Value}:{errorMessage.Value})");

        return channel;
    }
}
