/*
 * Holds the state of one named service for a dashboard page and fills it from a single channel
 * request. Call LoadServiceInfo after construction, because until a matching reply arrives the
 * flags, deployment fields and groups keep their default values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services.Service;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
	public string ServiceName { get; init; }
	public bool IsDefault { get; set; }
	public bool IsEnabled { get; set; }
	public long DeploymentId { get; set; }
	public ulong DeploymentVersion { get; set; }

	public List<API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor.ServiceGroupDescriptor> ServiceGroups { get; set; }

	public MainViewModel(IBusyPage BusyPage, IChannel Channel, string ServiceName)
		: base(BusyPage, Channel)
	{
		this.ServiceName = ServiceName;
	}

	public async Task LoadServiceInfo()
	{
		// The request names only this service, and the GetServiceGroups flag asks for the group
		// descriptors that are later read into ServiceGroups.
		var rq = new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request
		{
			Services = [ServiceName],
			Flags =
				API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request.eFlags.GetServiceGroups
		};

		var s = await Channel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.
			Response>(rq);

		// A null reply or a failed one shows an error dialog and leaves every property unchanged.
		if (s is not { IsSuccess: true })
		{
			await ShowOperationError("Could not get service info" + Environment.NewLine +
			                         s?.Message?.WrapWithParenthesis());
		}
		else if (s.Services?.FirstOrDefault() is { } service &&
		         string.Equals(service.Name, ServiceName, StringComparison.OrdinalIgnoreCase))
		{
			// Only the first returned descriptor is used, and only if its name matches ServiceName
			// ignoring case, so "Web" matches "web". Otherwise nothing is updated and no error is
			// shown.
			IsDefault = service.Flags.HasFlag(API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.
				Response.ServiceDescriptor.eFlags.IsDefault);
			IsEnabled = service.Flags.HasFlag(API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.
				Response.ServiceDescriptor.eFlags.IsEnabled);

			ServiceGroups = service.ServiceGroups;
			DeploymentId = service.DeploymentId;
			DeploymentVersion = service.DeploymentVersion;
		}
	}
}
