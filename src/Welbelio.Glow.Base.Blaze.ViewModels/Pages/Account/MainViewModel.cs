/*
 * Backs an account page that loads the current user's login history and incident status over a
 * channel and lets the page filter the login list by text. LoadAsync refreshes the incident status
 * first, then rebuilds the login list from the server response, converting each timestamp to local
 * time and looking up device info in the response's metadata. The filter set in the constructor
 * reads FilterText each time it runs, so ReApplyFilter(text) stores the text and then re-runs it.
 * A failed incident lookup leaves Incident unchanged, while a failed login load raises the
 * exception built by DebugEx.Exception.
 */
using Welbelio.Glow.API.Internal;
using UserLoginsMsg = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Audit.UserLogins;
using HasIncidentMsg = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident;
using Welbelio.SPChannel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Welbelio.VFSharp;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
	public List<UserLoginsMV> UserLogins_Filtered => UserLogins.GetFiltered();
	public IncidentTypes? Incident { get; set; }
	public bool HasIncidents {  get { return Incident.HasValue; } }
	public string? FilterText { get; private set; }
	public VFFilteredList<UserLoginsMV> UserLogins { get; set; } = new VFFilteredList<UserLoginsMV>();

	public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
	{
		// Null entries and blank filter text both pass, so an empty filter shows every login;
		// AuthMethod is not among the searched fields.
		UserLogins.Filter = _entity => {
			if (_entity == null)
				return true;
			var filter = FilterText;
			if (string.IsNullOrWhiteSpace(filter))
				return true;

			return _entity.TimestampStr.ContainsInvariant(filter)
				|| _entity.LocalTimestamp.ToShortDateString().ContainsInvariant(filter)
				|| _entity.DeviceType.ToString().ContainsInvariant(filter)
				|| _entity.IP.ContainsInvariant(filter)
				|| _entity.DeviceInfoStr.ContainsInvariant(filter);
		};
		
	}
	public void ReApplyFilter() => UserLogins.ReApplyFilter();

	/// <summary>
	/// FilterText must be assigned before reapplying, because the predicate reads the property at
	/// evaluation time rather than capturing it.
	/// </summary>
	public void ReApplyFilter(string? text)
	{
		FilterText = text;
		ReApplyFilter();
	}

	#region Sending Channel Request to Server
	public async Task LoadAsync()
	{
		await RefreshIncidentStatus();
		await updateUserLogins();
	}

	async Task updateUserLogins()
	{
		try
		{
			var request = new UserLoginsMsg.Request();
			var response = await Channel.SendSystemRequestAsync<UserLoginsMsg.Response>(request);
			// On a null response the message part evaluates to null and the exception text ends
			// after the newline.
			if (response == null || !response.IsSuccess) throw new Exception("Could not get user account info" + Environment.NewLine + response?.Message?.WrapWithParenthesis());

			// The list is cleared only after a successful response, so a failed request keeps the
			// previous entries; a null Logins leaves it empty.
			UserLogins.Clear();
			if (response.Logins != null)
			{
				foreach (var entity in response.Logins)
				{
					UserLogins.Add(new UserLoginsMV()
					{
						IP = entity.IP,
						AuthMethod = entity.AuthMethod,
						DeviceType = entity.DeviceType,
						LocalTimestamp = entity.Timestamp.ToLocalTime(),
						DeviceInfoStr = response.Metadata_DeviceInfo?.TryGetOrDefault(entity.DeviceInfoMetadataId)
					});
				}

			}
		}
		catch (Exception ex) { throw DebugEx.Exception(ex); }
	}

	
	public async Task RefreshIncidentStatus()
	{
		try
		{
			var request = new HasIncidentMsg.Request()
			{
				SystemIncidents = false,
			};
			var response = await Channel.SendSystemRequestAsync<HasIncidentMsg.Response>(request);

			// A null or unsuccessful response returns without assigning Incident, so HasIncidents
			// keeps its earlier value.
			if (response == null || !response.IsSuccess) return;

			Incident = response.IncidentType;
		}
		catch (Exception e)
		{
			DebugEx.Assert(e, "Could not ReloadEntities()");
		}
	}
	#endregion

	#region Inner Classes
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class UserLoginsMV
	{
		public string                                                                                   IP                  { get; set; }
		public DeviceTypes                                                                              DeviceType          { get; set; }
		public AuthMethods                                                                              AuthMethod          { get; set; }
		public DateTime                                                                                 LocalTimestamp      { get; set; }
		/// <summary>
		/// Recomputed from LocalTimestamp on every read, so it always follows the current
		/// timestamp.
		/// </summary>
		public string                                                                                   TimestampStr            => LocalTimestamp.ToString(Helpers.FullDateTimePattern);
		public string                                                                                   DeviceInfoStr       { get; set; }

		/// <summary>
		/// Tab-separated one-line summary of timestamp, IP and device info.
		/// </summary>
		public string FullString => TimestampStr + " \t IP: " + IP + " \t Device : " + DeviceInfoStr;
	}
	#endregion

}
