/*
 * Backs a form that adds or edits an incident filter through request/response messages on the
 * channel. In edit mode, LoadAsync fetches the stored filter and copies its name, description,
 * enabled flag and each Filter_ criterion into the settable properties. The form edits those
 * properties, and btn_Save_Click sends them all back in one save request. Add and edit share that
 * request and differ only in whether Id is null.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;
using AddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit;
using View = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View;



namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Incidents.IncidentFilters;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AddEditViewModel(IBusyPage BusyPage, IChannel Channel, long? EditingId) : ViewModelBase(BusyPage, Channel)
{
	/// <summary>
	/// Null means a new filter; the same value goes into both the view request and the save
	/// request's Id.
	/// </summary>
	public readonly long? EditingId = EditingId;
	public bool IsEditing => EditingId is not null;

	/// <summary>
	/// New filters start enabled; in edit mode LoadAsync overwrites this with the stored flag.
	/// </summary>
	public bool IsEnabled { get; set; } = true;
	public string? Name { get; set; }
	public string? Description { get; set; }

	public long? Filter_HashCode { get; set; }
	public IncidentTypes? Filter_IncidentType { get; set; }
	public string? Filter_Title { get; set; }
	public string? Filter_Category { get; set; }
	public string? Filter_Description { get; set; }
	public string? Filter_Data { get; set; }
	public string? Filter_DataType { get; set; }
	public EntityTypes? Filter_ReportedByEntityType { get; set; }
	public string? Filter_ReportedByEntityId { get; set; }
	public string? Filter_TargetService { get; set; }
	public string? Filter_TargetModule { get; set; }
	public string? Filter_TargetEndpoint { get; set; }


	public async Task LoadAsync()
	{
		// In add mode nothing is fetched, so all properties keep their defaults.
		if (IsEditing)
		{
			View.Request request = new()
			{
				Id = EditingId!.Value
			};
			View.Response? response = await Channel.SendRequestAsync<View.Response>(request);
			// A null or failed response throws, adding the server message in parentheses when
			// there is one; LoadAsync has no catch, so the caller receives the exception.
			if (response is null || response.IsSuccess == false)
				throw new Exception($"Could not get Filters{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");

			Name = response.Name;
			Description = response.Description;
			IsEnabled = response.IsEnabled;

			Filter_HashCode = response.Filter_HashCode;
			Filter_IncidentType = response.Filter_IncidentType;
			Filter_Title = response.Filter_Title;
			Filter_Category = response.Filter_Category;
			Filter_Description = response.Filter_Description;
			Filter_Data = response.Filter_Data;
			Filter_DataType = response.Filter_DataType;
			Filter_ReportedByEntityType = response.Filter_ReportedByEntityType;
			Filter_ReportedByEntityId = response.Filter_ReportedByEntityId;
			Filter_TargetService = response.Filter_TargetService;
			Filter_TargetModule = response.Filter_TargetModule;
			Filter_TargetEndpoint = response.Filter_TargetEndpoint;
		}
	}

	public async Task<bool> btn_Save_Click()
	{
		// This call is outside the try, so if it throws, EndOperation is never reached.
		await StartOperation("SAVING FILTER");
		try
		{
			AddEdit.Request request = new()
			{
				Id = EditingId,
				Name = Name,
				Description = Description,
				IsEnabled = IsEnabled,

				Filter_HashCode = Filter_HashCode,
				Filter_IncidentType = Filter_IncidentType,
				Filter_Title = Filter_Title,
				Filter_Category = Filter_Category,
				Filter_Description = Filter_Description,
				Filter_Data = Filter_Data,
				Filter_DataType = Filter_DataType,
				Filter_ReportedByEntityType = Filter_ReportedByEntityType,
				Filter_ReportedByEntityId = Filter_ReportedByEntityId,
				Filter_TargetService = Filter_TargetService,
				Filter_TargetModule = Filter_TargetModule,
				Filter_TargetEndpoint = Filter_TargetEndpoint,
			};
			AddEdit.Response? response = await Channel.SendRequestAsync<AddEdit.Response>(request);

			if (response is null || response.IsSuccess == false)
				throw new Exception($"Could not save filter{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");

			await ShowOperationSuccess("Filter has been saved successfully!");

			return true;
		}
		catch (Exception e)
		{
			// Any failure, including the exception thrown above, is shown to the user and turned
			// into false instead of being rethrown.
			await ShowOperationError(e.Message);
			return false;
		}
		finally
		{
			// Runs after either the success or the error message, so the busy operation always
			// ends once started.
			await EndOperation();
		}
	}
}
