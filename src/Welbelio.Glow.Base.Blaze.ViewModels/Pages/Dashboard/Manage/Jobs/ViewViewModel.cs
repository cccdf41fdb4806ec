/*
 * Holds one job, identified by the Id given at construction, and loads its details, logs included,
 * over the channel.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.View;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Jobs;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ViewViewModel : ViewModelBase
{
    public readonly long Id;
    public Response Model
    {
        get;
        set;
    } = new();

    public ViewViewModel(IBusyPage BusyPage, IChannel Channel, long Id) : base(BusyPage, Channel)
    {
        this.Id = Id;
    }

    public async Task LoadAsync()
    {
        Request req = new()
        {
            Id = Id,
            IncludeLogs = true
        };
        Response? res = await Channel.SendRequestAsync<Response>(req);
        // A null or unsuccessful response throws and leaves Model unchanged, so it stays the empty
        // Response created at construction or the last loaded one.
        if (res is null || !res.IsSuccess) throw new Exception("Could not get Job" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
        Model = res;
    }
}
