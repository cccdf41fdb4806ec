/*
 * Holds an admin page's incident state: RefreshIncidentStatus asks the shared Channel whether
 * system incidents exist and stores the returned incident type, which HasIncidents then reports.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents;
using Welbelio.Glow.SDK;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using HasIncident = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MainViewModel : ViewModelBase
	{
		public IncidentTypes? Incident { get; set; }
		
		/// <summary>
		/// False until a successful refresh assigns Incident.
		/// </summary>
		public bool HasIncidents => Incident.HasValue;

		public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
		{

		}

        public async Task RefreshIncidentStatus()
		{
			try
			{
				var request = new HasIncident.Request
				{
					SystemIncidents = true
				};

                var response = await Channel.SendSystemRequestAsync<HasIncident.Response>(request, null, default, null);

				// A missing or unsuccessful response leaves the previous Incident value in place
				// rather than clearing it.
				if (response is null || !response.IsSuccess)
				{
					return;
				}

				Incident = response.IncidentType;
			}
			catch (Exception ex)
			{

				// The exception is passed to Assert and not rethrown, so awaiting callers see a
				// normal completion with Incident unchanged.
				ex.Assert("Could not ReloadEntities()");
				return;
			}
		}
	}
}
