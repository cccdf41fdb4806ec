/*
 * Loads the management details of one quantum space, identified by the id fixed at construction,
 * and exposes them through Info for a dashboard page. LoadAsync sends a GetInfo system request
 * over the shared Channel. It assigns Info only when the response is present, successful and
 * carries info, and throws otherwise. GetMaintenanceCookieTokenUrlAsync sends an empty token
 * request through the non-system send path and returns the URL from the response.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

#pragma warning disable CS1591

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class MainViewModel : ViewModelBase
	{
		#region Properties
		public readonly long QuantumSpaceId;

		public qSpaceInfo Info { get; set; }

		/// <summary>
		/// Reads false until LoadAsync has assigned Info, so the page can bind it before loading.
		/// </summary>
		public bool HasFaultedAlerts => Info?.HasFaultedAlerts ?? false;
		#endregion

		#region Constructors
		public MainViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId) : base(BusyPage, Channel)
		{
			this.QuantumSpaceId = QuantumSpaceId;
		}
		#endregion

		#region Methods

		public async Task LoadAsync()
		{
			var req = new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo.Request
			{
				ById = QuantumSpaceId
			};

			var res = await Channel.SendSystemRequestAsync<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo.Response>(req);

			if(res == null)
				throw new Exception("Could not get qSpaces" + Environment.NewLine + "(No response from server)");
			if(!res.IsSuccess)
				throw new Exception("Could not get qSpaces" + Environment.NewLine + "(Request failed)");

			// Checking before assigning means a failed load leaves any earlier Info in place.
			if(res?.Info == null)
				throw new Exception("Could not get qSpaces" + Environment.NewLine + "(null info)");

			Info = res?.Info;
		}

		public async Task<string> GetMaintenanceCookieTokenUrlAsync()
		{
			// The request carries no fields, so QuantumSpaceId is not sent with it.
			var req = new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GenerateMaintenanceCookieToken.Request
			{
			};

			var res = await Channel.SendRequestAsync<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GenerateMaintenanceCookieToken.Response>(req);

			if(res == null)
				throw new Exception("Could not get qSpaces" + Environment.NewLine + "(No response from server)");
			if(!res.IsSuccess)
				throw new Exception("Could not get qSpaces" + Environment.NewLine + "(Request failed)");

			return res.FullUrl;
		}
		#endregion
	}
}
