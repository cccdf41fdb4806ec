/*
 * Holds the service name for a dashboard page about that service's endpoints, and hands the busy
 * page and channel to ViewModelBase.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services.Service.Endpoints
{


    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MainViewModel : ViewModelBase
    {

        public string ServiceName { get; init; }

        public MainViewModel(IBusyPage BusyPage, IChannel Channel, string ServiceName) : base(BusyPage, Channel)
        {
            this.ServiceName = ServiceName;
        }

        public async Task Load()
        {

        }
    }
}
