/*
 * Backs a page that lists quantum spaces and runs management actions on them over the system
 * channel. UpdateQuantumSpaces fetches the list and turns each entry into a qSpaceDescriptor
 * through CreateModel. The descriptors go into a filterable list and a name lookup. The list is
 * shown through a filter delegate that combines ownership toggles with free text. Each action
 * method (restart, delete, enable/disable, maintenance, inspect, default) follows the same order:
 * StartOperation, a confirmation dialog, the request, a local update of the descriptor or list on
 * success, then EndOperation in a finally block. Handle_NewIncident updates an already loaded
 * descriptor from a pushed event.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.SystemEvents;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

using System.ComponentModel;

using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo.qSpaceInfo;

using GetInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo;
using List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages
{
	/// <summary>
	/// Holds the shared page state that every method reads or changes: the descriptor list, the
	/// case-insensitive name lookup, the filter toggles and text, and the warning and incident
	/// counters.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class QSpaceSelectorViewModel : ViewModelBase
	{
		/// <summary>
		/// A flat, mutable copy of one space's server info. The action methods change its flags in
		/// place after a successful request, so the page reflects the change without fetching the
		/// list again.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed class qSpaceDescriptor
		{
			public long Id { get; set; }

			public string? Name { get; set; }
			public string? Description { get; set; }

			public bool IsDefault { get; set; }
			public bool IsOwner { get; set; }
			public bool HasAccess { get; set; }

			public long OwnerId { get; set; }
			public string? OwnerUsername { get; set; }

			public bool IsEnabled { get; set; }
			public bool IsVirtual { get; set; }
      public float Health { get; set; }
      public bool IsInMaintenance { get; set; }
			public bool IsInInspect { get; set; }
			public string? Inspect_UrlFilter { get; set; }

			public bool HasDeployPermissions { get; set; }
			public bool DisableDeployments { get; set; }

      public QuantumSpaceTypes Type { get; set; }
			public string? EnvironmentName { get; set; }

			public string? GitRepo { get; set; }
      public string? GitBranch { get; set; }

			/// <summary>
			/// Dims entries that are disabled or not accessible. For example, IsEnabled true with
			/// HasAccess false gives 0.7, and only when both are true is the value 1.
			/// </summary>
			public float Opacity { get { return !IsEnabled || !HasAccess ? 0.7f : 1f; } }
			public object? IncidentIcon{ get; set; }

			public IncidentTypes? IncidentType{ get; set; }

			public bool HasIncidents
			{
				get
				{
					// A null IncidentType means no incident has been recorded, either from the
					// list response or from Handle_NewIncident.
					return IncidentType != null;
				}
			}

			public bool HasIncident_Information
			{
				get
				{
					// The three HasIncident_ properties split IncidentType into bands by numeric
					// order: Information up to Warning, Warning up to Error, and Error and above.
					// When IncidentType is null, the lifted comparisons give false, so all three
					// are false.
					return IncidentType >= IncidentTypes.Information && IncidentType < IncidentTypes.Warning;
				}
			}

			public bool HasIncident_Warning
			{
				get
				{
					return IncidentType >= IncidentTypes.Warning && IncidentType < IncidentTypes.Error;
				}
			}

			public bool HasIncident_Error
			{
				get
				{
					return IncidentType >= IncidentTypes.Error;
				}
			}

			//
			// Hologram
			//
			public PIIHandlingModes LoggingHandlingMode_IP { get; set; }
			public PIIHandlingModes LoggingHandlingMode_Email { get; set; }
			public PIIHandlingModes LoggingHandlingMode_Telephone { get; set; }
			public PIIHandlingModes LoggingHandlingMode_CreditCard { get; set; }

			// Quantum
			public Microsoft.Extensions.Logging.LogLevel LogLevel_Prism { get; set; }
			public Microsoft.Extensions.Logging.LogLevel LogLevel_Kaleidoscope { get; set; }
			public Microsoft.Extensions.Logging.LogLevel LogLevel_Firefly { get; set; }
			public Microsoft.Extensions.Logging.LogLevel LogLevel_Lighthouse { get; set; }

			// Photon
			public Welbelio.Glow.API.Internal.Prism.LoggingFlags LoggingFlags_Prism { get; set; }
			public Welbelio.Glow.API.Internal.Firefly.LoggingFlags LoggingFlags_Firefly { get; set; }
			public Welbelio.Glow.API.Internal.Kaleidoscope.LoggingFlags LoggingFlags_Kaleidoscope { get; set; }
			public Welbelio.Glow.API.Internal.Lighthouse.LoggingFlags LoggingFlags_Lighthouse { get; set; }

			/// <summary>
			/// Keyed by domain name. Each value carries the certificate id, the HSTS flag and the
			/// default service, as filled by CreateModel.
			/// </summary>
			public Dictionary<string, (long CertificateId, bool StrictTransportSecurity, string DefaultService)>? Domains { get; set; }
			public List<string>? CleanDomainKeys { get; set; }
			public List<string>? CleanDomains { get; set; }
			public List<string>? ExtraCORS { get; set; }

			public List<string>? Children { get; set; }

			public string? XFrameOptions { get; set; }
			public int GlobalRateLimit { get; set; }
			public bool ServerTimings { get; set; }

			public Dictionary<long, string>? AllowedUsers { get; set; }

			public ResponseCompressionPolicy ResponseCompression { get; set; }
			public ResponseCachingPolicy ResponseCaching { get; set; }
		}

		/// <summary>
		/// Computed on every read through GetFiltered, so it reflects the current filter delegate,
		/// toggles and FilterText.
		/// </summary>
		public List<qSpaceDescriptor> qSpaceList_Filtered
		{
			get
			{
				return qSpaceList.GetFiltered();
			}
		}

		public VFFilteredList<qSpaceDescriptor> qSpaceList { get; } = new();
		/// <summary>
		/// Uses ordinal ignore-case comparison, so names differing only in letter case share one
		/// entry. UpdateQuantumSpaces writes through the indexer, so a later entry with such a name
		/// replaces an earlier one.
		/// </summary>
		public readonly Dictionary<string, qSpaceDescriptor> qspaceLookup = new(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// All three toggles start true, so every space passes the ownership step at first. After
		/// changing a toggle, call ReApplyFilter for the list to update.
		/// </summary>
		public bool Filter_IAmOwner { get; set; } = true;
    public bool Filter_IHasAccess { get; set; } = true;
    public bool Filter_AllSpaces { get; set; } = true;

		//
		// Warnings
		//
		public bool ShowWarning_NoDefaultSpace { get; set; }
		/// <summary>
		/// Taken from the list response. ShowWarning_NoDefaultSpace is also recomputed after Delete
		/// and MakeDefault, but this one is not.
		/// </summary>
		public bool ShowWarning_SQLite { get; set; }
		public int AdminIncidents { get; set; }
		public int UserIncidents { get; set; }

		/// <summary>
		/// Only ReApplyFilter(string) sets this, so the text and the refiltering stay together.
		/// </summary>
		public string? FilterText { get; private set; }

		public QSpaceSelectorViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
		{
			// The ownership checks run as a first-match chain. For example, with Filter_IAmOwner
			// false and Filter_IHasAccess true, a space with IsOwner true and HasAccess false
			// fails the first two branches. It also fails the third, which needs !IsOwner, so it
			// is hidden.
			qSpaceList.Filter = (qSpaceDescriptor _space) =>
			{
				bool IsFilterShowing = false;

				// Null entries are always hidden, before any toggle is checked.
				if (_space == null) { return false; }

				if (Filter_IAmOwner && _space.IsOwner)
				{
					IsFilterShowing = true;
				}
				else if (Filter_IHasAccess && _space.HasAccess)
				{
					IsFilterShowing = true;
				}
				else if (Filter_AllSpaces && !_space.IsOwner && !_space.HasAccess)
				{
          IsFilterShowing = Filter_AllSpaces;
        }

				if(!IsFilterShowing)
				{
					return false;
				}

        string? txt = FilterText;
				// Blank or whitespace text means no text filter, so any space that passed the
				// ownership step is shown.
				if (string.IsNullOrWhiteSpace(txt)) { return true; }

				// Falls back to the domain names when the name does not match. For example, a
				// space with Name "Alpha" and a domain key containing "beta" is shown for the text
				// "beta". With a null Name or null Domains, the `!= true` and `== true`
				// comparisons treat the missing value as no match.
				if (_space.Name?.ContainsInvariant(txt) != true)
				{
					return _space.Domains?.Any(d => d.Key?.ContainsInvariant(txt) == true) == true;
				}

				return true;
			};
		}

		/// <summary>
		/// Runs the filter delegate again over the current items. Call this after changing a toggle
		/// or editing a descriptor's flags.
		/// </summary>
		public void ReApplyFilter()
		{
			qSpaceList.ReApplyFilter();
		}

		public void ReApplyFilter(string? text)
		{
			FilterText = text;
			ReApplyFilter();
		}

		/// <summary>
		/// Unlike the action methods, this one does not catch errors. A missing or failed response
		/// throws, so the caller must handle the exception.
		/// </summary>
		public async Task UpdateQuantumSpaces()
		{
			var response = await this.Channel.SendSystemRequestAsync<List.Response>(new List.Request());
			if (response == null) { throw new Exception("Could not get qSpaces" + Environment.NewLine + "(No response from server)"); }
			if (!response.IsSuccess) { throw new Exception("Could not get qSpaces" + Environment.NewLine + "(Request failed)"); }

			// Clearing first makes a refresh replace the list instead of appending duplicates.
			qSpaceList.Clear();

            foreach (var item in response.qSpaces)
			{
				// Entries with a blank name are skipped, which also keeps null keys out of
				// qspaceLookup.
				if(!string.IsNullOrWhiteSpace(item.Name))
				{
                    var model = CreateModel(response, item);
                    this.qSpaceList.Add(model);
                    this.qspaceLookup[model.Name] = model;
                }
			}

			// True when no loaded space is marked default, and also when the list is empty.
			this.ShowWarning_NoDefaultSpace = this.qSpaceList?.Items?.Any(s => s.IsDefault) != true;
			this.ShowWarning_SQLite = response.ShowWarning_SQLite;
			this.AdminIncidents = response.AdminIncidents;
			this.UserIncidents = response.UserIncidents;
		}

		/// <summary>
		/// A pure mapping with no side effects. IsDefault comes from the response rather than the
		/// space: with DefaultQuantumSpace 7, only the space with Id 7 gets true. CleanDomains is
		/// built from the same Domains source as the dictionary, and ExtraCORS is parsed from a
		/// JSON string into a list. Null source collections stay null.
		/// </summary>
		public static qSpaceDescriptor CreateModel(List.Response rsp, GetInfo.qSpaceInfo qSpace)
		{
			var vm = new qSpaceDescriptor()
			{
				Id = qSpace.Id,
				Name = qSpace.Name,
				Description = qSpace.Description,
				IsDefault = rsp.DefaultQuantumSpace == qSpace.Id,
				IsOwner = qSpace.IsOwner,
				HasAccess = qSpace.HasAccess,
				OwnerId = qSpace.OwnerId,
				OwnerUsername = qSpace.OwnerUsername,
				IsEnabled = qSpace.IsEnabled,
				IsVirtual = qSpace.IsVirtual,
				Health = qSpace.Health,
				DisableDeployments = qSpace.DisableDeployments,
				HasDeployPermissions = qSpace.HasDeployPermissions,
				IsInMaintenance = qSpace.IsInMaintenance,
				IsInInspect = qSpace.IsInInspect,
				Inspect_UrlFilter = qSpace.Inspect_UrlFilter,
				Type = qSpace.Type,
				EnvironmentName = qSpace.EnvironmentName,
				GitRepo = qSpace.GitRepo,
				GitBranch = qSpace.GitBranch,
				LoggingHandlingMode_IP = qSpace.LoggingHandlingMode_IP,
				LoggingHandlingMode_Email = qSpace.LoggingHandlingMode_Email,
				LoggingHandlingMode_Telephone = qSpace.LoggingHandlingMode_Telephone,
				LoggingHandlingMode_CreditCard = qSpace.LoggingHandlingMode_CreditCard,
				LogLevel_Prism = qSpace.LogLevel_Prism,
				LogLevel_Kaleidoscope = qSpace.LogLevel_Kaleidoscope,
				LogLevel_Firefly = qSpace.LogLevel_Firefly,
				LogLevel_Lighthouse = qSpace.LogLevel_Lighthouse,
				LoggingFlags_Prism = qSpace.LoggingFlags_Prism,
				LoggingFlags_Kaleidoscope = qSpace.LoggingFlags_Kaleidoscope,
				LoggingFlags_Firefly = qSpace.LoggingFlags_Firefly,
				LoggingFlags_Lighthouse = qSpace.LoggingFlags_Lighthouse,
				Domains = qSpace.Domains?.ToDictionaryEx(d => d.Domain, d => (d.CertificateId, d.StrictTransportSecurity, d.DefaultService)),
				CleanDomains = qSpace.Domains?.Select(d => d.Domain).ToList(),
				ExtraCORS = qSpace.ExtraCORS?.FromJSON<List<string>>(),
				IncidentType = qSpace.IncidentType,
				AllowedUsers = qSpace.AllowedUsers?.ToDictionaryEx(k => k.Id, k => k.Username),
				Children = qSpace.Children,
				XFrameOptions = qSpace.XFrameOptions,
				GlobalRateLimit = qSpace.GlobalRateLimit,
				ServerTimings = qSpace.ServerTimings,
				ResponseCompression = qSpace.ResponseCompression,
				ResponseCaching = qSpace.ResponseCaching
			};

      return vm;
		}

		/// <summary>
		/// Sets up the busy state before anything else. Every exit, including an early return, an
		/// error or a cancellation, reaches EndOperation through the finally block.
		/// </summary>
		public async Task RestartServices(qSpaceDescriptor? ctx)
		{
			await StartOperation();
			// The token source is published to the busy page and disposed by using when the method
			// returns. It is assigned again before the request is sent.
			using var CTS = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();
			try
			{
				// A null context is reported as an error without throwing, and the finally block
				// still ends the operation.
				if (ctx == null) { await ShowOperationError("Could not get context"); return; }

				// Declining the dialog returns before any request is sent.
				if (!await ShowOperationOkCancel("Are you sure you want to restart all services for qspace '" + ctx.Name + "'?", OperationIcons.Warning, "Cancel", "Restart"))
				{
					return;
				}

				BusyStatusMsg = "Restarting services...";
				BusyOperationIcon = OperationIcons.Loading;
				BusyCancellationTokenSource = CTS;

				var rsp = await this.Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Restart.Response>(new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Restart.Request
				{
					qSpaceId = ctx.Id
				}, null, CTS.Token);

				// A null response is treated as unreachable, and its message falls back to the
				// fixed text. The thrown exception is caught below and shown as an error.
				if (rsp == null || !rsp.IsSuccess)
				{
					throw new Exception("Could not restart qSpace" + Environment.NewLine + "Message : " + (rsp?.Message ?? "Could not reach lighthouse"));
				}

				await ShowOperationSuccess("qSpace '" + ctx.Name + "' services restarted successfully!");
			}
			catch (OperationCanceledException cex)
			{
				// Cancelling through the busy token ends up here, so it is shown as cancelled
				// rather than as an error. This catch must stay above the general one because
				// OperationCanceledException derives from Exception.
				await ShowOperationCancelled(cex.Message);
			}
			catch (Exception ex)
			{
				await ShowOperationError(ex.Message);
			}
			finally
			{
				await EndOperation();
			}
		}

		/// <summary>
		/// Follows the same confirm, send and report order as RestartServices. The list changes
		/// only after the server reports success.
		/// </summary>
		public async Task Delete(qSpaceDescriptor? ctx)
		{
			await StartOperation();
			using var CTS = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();
			try
			{
				if (ctx == null) { await ShowOperationError("Could not get context"); return; }

				if (!await ShowOperationOkCancel("Are you sure you want to delete '" + ctx.Name + "'?", OperationIcons.Warning, "Cancel", "Delete!"))
				{
					return;
				}

				BusyStatusMsg = "Deleting space...";
				BusyOperationIcon = OperationIcons.Loading;
				BusyCancellationTokenSource = CTS;

				var rsp = await this.Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Delete.Response>(new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Delete.Request
				{
					qSpaceId = ctx.Id
				}, null, CTS.Token);

				if (rsp == null || !rsp.IsSuccess)
				{
					throw new Exception("Could not delete qSpace" + Environment.NewLine + "Message : " + (rsp?.Message ?? "Could not reach lighthouse"));
				}

				// Removing the current default leaves no default, so the warning below turns on.
				this.qSpaceList.Remove(ctx);

				// Show warning if there is no more default space
				this.ShowWarning_NoDefaultSpace = this.qSpaceList?.Items?.Any(s => s.IsDefault) != true;

				await ShowOperationSuccess("qSpace '" + ctx.Name + "' deleted successfully!");
			}
			catch (OperationCanceledException cex)
			{
				await ShowOperationCancelled(cex.Message);
			}
			catch (Exception ex)
			{
				await ShowOperationError(ex.Message);
			}
			finally
			{
				await EndOperation();
			}
		}

		/// <summary>
		/// A toggle: the target state is the opposite of the descriptor's current IsEnabled. The
		/// success text adds "d" to the lowercased action, which gives "enabled" or "disabled".
		/// </summary>
		public async Task EnableDisable(qSpaceDescriptor? ctx)
		{
			await StartOperation();
			using var CTS = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();
			try
			{
				if (ctx == null) { await ShowOperationError("Could not get context"); return; }

				var enable = !ctx.IsEnabled;
				var actionStr = enable ? "Enable" : "Disable";

				if (!await ShowOperationOkCancel($"Are you sure you want to {actionStr.ToUpper()} Quantum Space '{ctx.Name}'?", OperationIcons.Question, "Cancel", actionStr + "!"))
				{
					return;
				}

				BusyStatusMsg = "Sending request...";
				BusyOperationIcon = OperationIcons.Loading;
				BusyCancellationTokenSource = CTS;

				var rsp = await this.Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetEnabled.Response>(new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetEnabled.Request
				{
					qSpaceId = ctx.Id,
					IsEnabled = enable
				}, null, CTS.Token);

				if (rsp == null || !rsp.IsSuccess)
				{
					throw new Exception("Request failed" + Environment.NewLine + "Message : " + (rsp?.Message ?? "Could not reach lighthouse"));
				}

				// Updating the descriptor in place changes Opacity without fetching the list
				// again.
				ctx.IsEnabled = enable;

				await ShowOperationSuccess($"Quantum Space '{ctx.Name}' has been successfully {actionStr.ToLower()}d!");
			}
			catch (OperationCanceledException cex)
			{
				await ShowOperationCancelled(cex.Message);
			}
			catch (Exception ex)
			{
				await ShowOperationError(ex.Message);
			}
			finally
			{
				await EndOperation();
			}
		}

		/// <summary>
		/// Unlike EnableDisable, this is not a toggle. The caller chooses the target with
		/// enterMaintenance, and the descriptor is set to that value on success.
		/// </summary>
		public async Task SetMaintenanceMode(qSpaceDescriptor? ctx, bool enterMaintenance)
		{
			await StartOperation();
			using var CTS = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();
			try
			{
				if (ctx == null) { await ShowOperationError("Could not get context"); return; }

				var actionStr = enterMaintenance ? "Enter" : "Exit";

				if (!await ShowOperationOkCancel($"Are you sure you want to {actionStr.ToUpper()} maintenance mode for Quantum Space '{ctx.Name}'?", OperationIcons.Question, "Cancel", "OK"))
				{
					return;
				}

				BusyStatusMsg = "Sending request...";
				BusyOperationIcon = OperationIcons.Loading;
				BusyCancellationTokenSource = CTS;

				var rsp = await this.Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetMaintenance.Response>(new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetMaintenance.Request
				{
					qSpaceId = ctx.Id,
					IsInMaintenance = enterMaintenance
				}, null, CTS.Token);

				if (rsp == null || !rsp.IsSuccess)
				{
					throw new Exception("Request failed" + Environment.NewLine + "Message : " + (rsp?.Message ?? "Could not reach lighthouse"));
				}

				ctx.IsInMaintenance = enterMaintenance;

				await ShowOperationSuccess("Quantum Space '" + ctx.Name + "' has been changed successfully!");
			}
			catch (OperationCanceledException cex)
			{
				await ShowOperationCancelled(cex.Message);
			}
			catch (Exception ex)
			{
				await ShowOperationError(ex.Message);
			}
			finally
			{
				await EndOperation();
			}
		}

		/// <summary>
		/// Always sends IsInInspect false. On success, the URL filter is also cleared locally, so
		/// the descriptor shows no inspect state.
		/// </summary>
		public async Task ExitInspectMode(qSpaceDescriptor? ctx)
		{
			await StartOperation();
			using var CTS = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();
			try
			{
				if (ctx == null) { await ShowOperationError("Could not get context"); return; }

				if (!await ShowOperationOkCancel($"Are you sure you want to Exit inspect mode for Quantum Space '{ctx.Name}'?", OperationIcons.Question, "Cancel", "OK"))
				{
					return;
				}

				BusyStatusMsg = "Sending request...";
				BusyOperationIcon = OperationIcons.Loading;
				BusyCancellationTokenSource = CTS;

				var rsp = await this.Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetInspectMode.Response>(new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetInspectMode.Request
				{
					qSpaceId = ctx.Id,
					IsInInspect = false
				}, null, CTS.Token);

				if (rsp == null || !rsp.IsSuccess)
				{
					throw new Exception("Request failed" + Environment.NewLine + "Message : " + (rsp?.Message ?? "Could not reach lighthouse"));
				}

				ctx.IsInInspect = false;
				ctx.Inspect_UrlFilter = null;

				await ShowOperationSuccess("Quantum Space '" + ctx.Name + "' has been changed successfully!");
			}
			catch (OperationCanceledException cex)
			{
				await ShowOperationCancelled(cex.Message);
			}
			catch (Exception ex)
			{
				await ShowOperationError(ex.Message);
			}
			finally
			{
				await EndOperation();
			}
		}

		/// <summary>
		/// Keeps the most severe incident by comparing the numeric enum values. For example, an
		/// existing Warning followed by an incoming Information stays Warning. An id not in the
		/// loaded list is ignored.
		/// </summary>
		public void Handle_NewIncident(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.SystemEvents.HadIncident msg_hadIncident)
		{
			var _space = qSpaceList.FirstOrDefault(q => q.Id == msg_hadIncident.qSpaceId);
			if (_space != null)
			{
				_space.IncidentType = _space.IncidentType == null ? msg_hadIncident.IncidentType : (IncidentTypes)Math.Max((int)_space.IncidentType, (int)msg_hadIncident.IncidentType);
			}
		}

		/// <summary>
		/// Null is still checked even though the parameter is not nullable. On success, every other
		/// space loses IsDefault before ctx gains it, so exactly one loaded space is default and
		/// the warning turns off.
		/// </summary>
		public async Task MakeDefault(qSpaceDescriptor ctx)
		{
			await StartOperation();
			using var CTS = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();
			try
			{
				if (ctx == null) { await ShowOperationError("Could not get context"); return; }

				if (!await ShowOperationOkCancel($"Change default space to '{ctx.Name}'?", OperationIcons.Question, "Cancel", "Confirm!"))
				{
					return;
				}

				BusyStatusMsg = "Sending request...";
				BusyOperationIcon = OperationIcons.Loading;
				BusyCancellationTokenSource = CTS;

				var rsp = await this.Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDefault.Response>(new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDefault.Request
				{
					qSpaceId = ctx.Id
				}, null, CTS.Token);

				// On failure, the local default flags are left as they were, because the exception
				// skips the updates below.
				if (rsp == null || !rsp.IsSuccess)
				{
					throw new Exception("Request failed" + Environment.NewLine + "Message : " + (rsp?.Message ?? "Could not reach lighthouse"));
				}

				// Unmark old default
				this.qSpaceList.Items.Where(r => r.IsDefault).ForEach(r => r.IsDefault = false);

				// Mark new default
				ctx.IsDefault = true;

				// Show warning if there is no more default space
				this.ShowWarning_NoDefaultSpace = this.qSpaceList?.Items?.Any(s => s.IsDefault) != true;

				await ShowOperationSuccess("Default qSpace changed to '" + ctx.Name + "' successfully!");
			}
			catch (OperationCanceledException cex)
			{
				await ShowOperationCancelled(cex.Message);
			}
			catch (Exception ex)
			{
				await ShowOperationError(ex.Message);
			}
			finally
			{
				await EndOperation();
			}
		}
	}
}
