/*
 * Wraps a quantum space and a user in a channel; the static helpers check basic access through
 * mainChannel, build a channel flagged as impersonating, pass one in-process request to its
 * RequestReceived and dispose the channel afterwards.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.SDK.Photons;
using Welbelio.SPChannel.Channels;
using static Welbelio.Glow.SDK.Hologram;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
  internal sealed partial class qSpaceChannel:CustomAsyncChannel
  {
    public QuantumSpaceInfo qSpace;
    public User User;
    /// <summary>
    /// Yields 0 when no qSpace is set.
    /// </summary>
    public long qSpaceId => qSpace?.Id??0;
    public string qSpaceName => qSpace?.Name;
    /// <summary>
    /// Also true when both qSpace and User are null, because the lifted comparison treats two nulls
    /// as equal.
    /// </summary>
    public bool IsOwner=>qSpace?.OwnerId==User?.Id;
    public bool IsInperonationChannel;

    Welbelio.AsyncLocker AppFeatureValueChangeLocker=new Welbelio.AsyncLocker();
    public qSpaceChannel()
    {
    }

    public static async ValueTask<qSpaceChannel> CreateImpersonationChannel(QuantumSpaceInfo qspace,User user)
    {
      // Access is checked before construction, so a denied user gets an exception and no channel
      // exists.
      if(!await mainChannel.HasBasicAccessAsync(user,qspace.Id))
        throw new Exception("Access Denied. You are not authorized to open qSpace "+qspace.Name);
      return new qSpaceChannel { qSpace = qspace, User = user, IsInperonationChannel=true };
    }

    public static async ValueTask<object> RunImpesonated<Tin>(QuantumSpaceInfo qspace,User user,Tin req,CancellationToken cancellationToken)
      where Tin:class
    {
      var ctx = new CommonRPCChannel.InProcessRequestInfo { CancellationToken = cancellationToken };
      using var channel=await CreateImpersonationChannel(qspace,user);
      // The using declaration disposes the channel only after this awaited request completes.
      return await (ValueTask<object>)channel.RequestReceived(ctx,req);
    }

    protected override ValueTask MessageReceived(object Message)
    {
      // Pushed messages are ignored.
      return ValueTask.CompletedTask;
    }
  }
}
