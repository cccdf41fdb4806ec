/*
 * Holds the log filter page's autocomplete suggestion lists and the user's current filter values.
 * The constructor fills the entry-method suggestions from the names of the Methods enum. LoadAsync
 * asks the server over the channel for the other suggestion lists and copies them in, turning
 * missing collections into empty lists. Extra property filters form an open-ended list that
 * AddNewPropertyEntry grows.
 */
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.AutoCompleteSuggestions;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class FilterViewModel : ViewModelBase
{
    #region Autocomplete Suggestion Data

    /// <summary>
    /// Stays null until LoadAsync gets a response, and can still be null afterwards because the
    /// response value is copied without a fallback.
    /// </summary>
    public Dictionary<string, Dictionary<string, HashSet<string>>>? Autocomplete_ServiceModuleAction;
    /// <summary>
    /// Declared non-nullable, but these lists are only assigned in LoadAsync, so they are null
    /// until a load gets a response.
    /// </summary>
    public List<string> Autocomplete_DeploymentIds;
    /// <summary>
    /// This is the only suggestion list set in the constructor, so it is filled before any load and
    /// LoadAsync never replaces it.
    /// </summary>
    public List<string> Autocomplete_EntryMethods;
    public List<string> Autocomplete_SourceIPs;
    public List<string> Autocomplete_ClientIds;
    public List<string> Autocomplete_RayTags;
    public List<string> Autocomplete_Categories;
    public List<string> Autocomplete_AppUserIds;
    public List<string> Autocomplete_AppUserNames;
    public List<string> Autocomplete_AppUserEmails;

    #endregion

    #region Current Filter Values

    public string? filter_RayId { get; set; }
    public string? filter_RayTag { get; set; }
    public string? filter_EntryMethod { get; set; }
    public string? filter_ClientId { get; set; }
    public string? filter_SourceIP { get; set; }
    public string? filter_DeploymentId { get; set; }

    public string? filter_ServiceName { get; set; }
    public string? filter_ModuleName { get; set; }
    public string? filter_ActionName { get; set; }

    public string? filter_Category { get; set; }
    public string? filter_Message { get; set; }
    public string? filter_AppUserId { get; set; }

    public string? filter_AppUserName { get; set; }
    public string? filter_AppUserEmail { get; set; }
    public List<LogFilterPropertyEntry>? filter_Properties { get; set; }

    #endregion

    public FilterViewModel(IBusyPage BusyPage, IChannel Channel) :
       base(BusyPage, Channel) =>
       Autocomplete_EntryMethods = Enum.GetNames<Methods>().ToList();

    public async Task LoadAsync(CancellationToken cancellationToken)
    {
        // Any exception, cancellation included, goes to DebugEx.Assert and is not rethrown, so
        // callers always get a completed task.
        try
        {
            Request req = new();
            // The cancellation token is passed to the request itself, not to Task.Run.
            var r = await Task.Run(() => Channel.SendRequestAsync<Response>(
                    req,
                    cancellationToken: cancellationToken
                    ).AsTask());

            if (r is null)
            {
                await (ShowOperationError("No response from server." + Environment.NewLine + r?.Message));
                return;
            }

            Autocomplete_ServiceModuleAction   = r.ServiceModuleAction;
            // Deployment IDs are turned into their ToString text so they fit the string suggestion
            // list.
            Autocomplete_DeploymentIds         = r.DeploymentIds?.Select(s => s.ToString())?.ToList() ?? [];
            // Each missing collection becomes an empty list, so the page can enumerate every list
            // without null checks after a load.
            Autocomplete_SourceIPs             = r.SourceIPs?  .ToList() ?? [];
            Autocomplete_ClientIds             = r.ClientIds?  .ToList() ?? [];
            Autocomplete_RayTags               = r.RayTags?    .ToList() ?? [];
            Autocomplete_Categories            = r.Categories? .ToList() ?? [];
            Autocomplete_AppUserIds            = r.AppUserIds? .ToList() ?? [];
            Autocomplete_AppUserNames          = r.AppUserNames? .ToList() ?? [];
            Autocomplete_AppUserEmails         = r.AppUserEmails? .ToList() ?? [];
        }
        catch (Exception e) { DebugEx.Assert(e); }
    }

    /// <summary>
    /// There is no await here, so the method runs synchronously. The list is created on first use,
    /// so the first call on null leaves it with one blank entry.
    /// </summary>
    public async Task AddNewPropertyEntry()
    {
        if (filter_Properties == null) filter_Properties = [];
        filter_Properties.Add(new LogFilterPropertyEntry());
    }
}
