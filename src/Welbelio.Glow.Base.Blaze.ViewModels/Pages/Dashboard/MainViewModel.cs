/*
 * Gathers dashboard status by sending three requests over the Channel inherited from
 * ViewModelBase. It maps each reply onto the bindable properties. LoadAsync starts the incident,
 * service and health-check refreshes together and waits for all three. Each refresh writes only
 * its own properties. If a reply fails or has no service list, that refresh returns early and its
 * properties keep their previous values.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal;
using Internal = Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard;

/// <summary>
/// Hides the type from editor IntelliSense listings.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
    public Glow.SDK.IncidentTypes? Incident { get; set; }
    public bool                       HasIncidents  => Incident.HasValue;
    public int                        ActiveIncidents   { get;              set; }
    /// <summary>
    /// Yields null instead of a count when there are no active incidents: 0 or -1 gives null, while
    /// 3 gives 3.
    /// </summary>
    public int?                       ActiveIncidentsBasgeData => ActiveIncidents <= 0 ? null : ActiveIncidents;
    public int                        UnhealthyEndpoints { get; set; }
    /// <summary>
    /// Returns the count as an invariant-culture string, gated by the flag that
    /// RefreshHealthCheckStatus sets alongside UnhealthyEndpoints.
    /// </summary>
    public object?                    UnhealthyEndpointBadge => HasUnhealthyEndpoints ? UnhealthyEndpoints.ToStringInvariant() : null;

    public bool HasUnhealthyService     { get; set; }
    public bool HasDisabledService      { get; set; }
    public bool HasUnhealthyEndpoints   { get; set; }
    /// <summary>
    /// Stays true until a health report says the space is disabled.
    /// </summary>
    public bool IsQuantumSpaceEnabled   { get; set; } = true;
    public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
    {
    }

    public async Task LoadAsync()
    {
        (var t1, var t2, var t3)    = (RefreshIncidentStatus(), RefreshServiceStatus(), RefreshHealthCheckStatus());
        await Task.WhenAll(t1, t2, t3);
    }

    public async Task RefreshIncidentStatus()
    {
        try
        {
            var r = new Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Request()
            {
                SystemIncidents = false
            };
            
            var ret = await Channel.SendRequestAsync<Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Response>(r);
            if (ret?.IsSuccess != true)
                return;

            Incident = ret.IncidentType;
            ActiveIncidents = ret.ActiveIncidents;
        }
        catch (Exception e)
        {
            // The exception is caught and handed to Assert with a message and false, not rethrown
            // by this method.
            e.Assert("Could not ReloadEntities()", false);
        }
    }

    public async Task RefreshServiceStatus()
    {
        try
        {

            var r = new Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request()
            { 
                Flags = Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request.eFlags.GetServiceMetrics, 
                MetricsCount = 1 
            };

            var ret = await Channel.SendRequestAsync<Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response>(r);
            if ((ret?.IsSuccess != true) || (ret.Services == null))
                return;

            // An empty log gives a default entry whose Timestamp equals default, so it is skipped.
            // Only a real sample with P0 at or below 0.1 counts as unhealthy.
            HasUnhealthyService         = ret.Services.Any(srv => (srv.MetricsLog is not null) && (srv.MetricsLog.FirstOrDefault().Timestamp != default) && (srv.MetricsLog.FirstOrDefault().Health.P0 <= 0.1f));
            // Any service without the IsEnabled flag counts as disabled.
            HasDisabledService          = ret.Services.Any(srv => !srv.Flags.HasFlag(Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor.eFlags.IsEnabled));
            

        }
        catch (Exception e)
        {
            e.Assert("Could not RefreshServiceStatus()", false);
        }
    }
    public async Task RefreshHealthCheckStatus()
    {
        try
        {
            var ret = await Channel.SendRequestAsync<Internal.Lighthouse.SPChannelMessages.qSpace.GetHealthReport.Response>(new Internal.Lighthouse.SPChannelMessages.qSpace.GetHealthReport.Request());
            if ((ret?.IsSuccess != true) || (ret.Services == null))
                return;

            IsQuantumSpaceEnabled   = !ret.IsQuantumSpaceDisabled;
            // Counts each entity below 0.5 health and each of its app reports below 0.5. For
            // example, an entity at 0.4 with reports at 0.3 and 0.9 adds 2.
            int c = 0;
            if (ret.Services != null)
                foreach (var s in ret.Services)
                    if (s.Entities != null)
                        foreach (var e in s.Entities)
                        {
                            if (e.Health < 0.5)
                                c++;
                            if (e.AppHealthCheckReports != null)
                                foreach (var r in e.AppHealthCheckReports)
                                    if (r.Health < 0.5)
                                        c++;
                        }

            HasUnhealthyEndpoints   = c > 0;
            UnhealthyEndpoints      = c;
        }
        catch (Exception e)
        {
            e.Assert("Could not RefreshHealthCheckStatus()", false);
        }
    }
}
