/*
 * Fetches services over the channel, optionally filtered by ServiceName, and rebuilds Services
 * with a fixed shared-scope entry first. SelectedService starts as that same shared entry, so the
 * default selection matches the list's first item by reference.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppFeatureFlags;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
    private const string msgBoxTitle = "App Feature Flags";

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServiceInfo
    {
        public string Name { get; set; }
        public string Label { get; set; }
    }

    #region Search Filters
    public string ServiceName { get; set; }
    #endregion Search Filters

    #region Flags
    public List<ServiceInfo> Services { get; set; } = [];
    /// <summary>
    /// A single static instance with a Label but no Name, so every view model shares the same
    /// object.
    /// </summary>
    private static readonly ServiceInfo QSpaceSharedScopeServiceEntry = new() { Label = "** Quantum Space shared  **" };
    private ServiceInfo _SelectedService = QSpaceSharedScopeServiceEntry;
    public ServiceInfo SelectedService { get => _SelectedService; set => _SelectedService = value; }
    #endregion Flags

    public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel) { }

    public async Task LoadAsync(CancellationToken cancellationToken = default)
    {
        // A null ServiceName sends a null filter; otherwise the filter holds that one name.
        var listRequest = new Request { Services = ServiceName == null ? null : [ServiceName] };

        var listResponse = await Channel.SendRequestAsync<Response>(listRequest, cancellationToken: cancellationToken);
        // Returning here, before Clear, leaves the previously loaded list unchanged after a failed
        // request.
        if (listResponse == null || !listResponse.IsSuccess)
        {
            await ShowOperationError("Could not get services" + Environment.NewLine + listResponse?.Message?.WrapWithParenthesis());
            return;
        }

        // Each successful load rebuilds the list, so entries never duplicate across calls.
        Services.Clear();
        Services.Add(QSpaceSharedScopeServiceEntry);
        if (listResponse.Services != null)
        {
            foreach (var service in listResponse.Services)
            {
                // Both Name and Label take the service name.
                Services.Add(new ServiceInfo { Name = service.Name, Label = service.Name });
            }
        }
    }
}
