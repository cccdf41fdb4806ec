/*
 * Keeps four client-side lists of incidents, one per state (active, in review, resolved,
 * archived), and sends the server requests that list, move and delete them. Reload fills the lists
 * from a single List request. The single-item handlers send a request for one incident id and, on
 * success, move or remove that entry locally without reloading. The bulk handlers ask for
 * confirmation inside a busy operation, then send a request that targets a filter state or the
 * purge flag. All four lists share one filter closure, which reads the search text and service
 * name each time it runs, so ReApplyFilter must be called after either changes.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Welbelio;
using Welbelio.SPChannel;
using Welbelio.Glow.API.Internal;
using IncidentMessages = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components;

/// <summary>
/// An incident sits in at most one of the four state lists; every state change removes it from the
/// other three before adding it to its new one.
/// </summary>
[EditorBrowsable (EditorBrowsableState.Never)]
public sealed class IncidentViewerViewModel : ViewModelBase
{
    /// <summary>
    /// Re-entry guard for Reload: while true, another Reload call returns at once and does nothing.
    /// Reload clears it in a finally block, even when the request throws.
    /// </summary>
    public bool IsUpdatingIncidentList { get; set; }

    /// <summary>
    /// These are evaluated on each read through GetFiltered, so they follow the latest
    /// ReApplyFilter on the matching list.
    /// </summary>
    public List<IncidentMV> Active_Filtered => Active.GetFiltered();
    public List<IncidentMV> InReview_Filtered => InReview.GetFiltered();
    public List<IncidentMV> Resolved_Filtered => Resolved.GetFiltered();
    public List<IncidentMV> Archived_Filtered => Archived.GetFiltered();
    /// <summary>
    /// Server-reported count from the last Reload. It is zeroed when Reload starts and lowered by
    /// one after each successful single delete, so it can differ from the local list sizes.
    /// </summary>
    public int TotalIncidents { get; set; } = 0;
    /// <summary>
    /// Pairs the Active list's Count with the server total, e.g. 12 active entries and a total of
    /// 40 give "Showing 12 of 40 incidents."
    /// </summary>
    public string ShowFromTotal => $"Showing {Active.Count} of {TotalIncidents} incidents.";

    /// <summary>
    /// User and System incidents are requested through SendSystemRequestAsync, QuantumSpace
    /// incidents through SendRequestAsync.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Never)]
    public enum eIncidentSource
    {
        User,
        QuantumSpace,
        System
    }

    /// <summary>
    /// Fixed at construction. Only System sets SystemIncidents to true in requests; User sends
    /// false but still goes over the system request path.
    /// </summary>
    public eIncidentSource IncidentSource { get; init; }

    public bool ShowSystemIncidents => IncidentSource == eIncidentSource.System;
    public bool ShowUserIncidents => IncidentSource == eIncidentSource.User;

    /// <summary>
    /// Neither value filters anything until ReApplyFilter runs, because the filter closure reads
    /// them only when it is evaluated.
    /// </summary>
    public string? SearchFilterText { get; set; }
    public string? Filter_ServiceName { get; set; }

    public VFFilteredList<IncidentMV> Active { get; } = new();

    public VFFilteredList<IncidentMV> InReview { get; } = new();

    public VFFilteredList<IncidentMV> Resolved { get; } = new();

    public VFFilteredList<IncidentMV> Archived { get; } = new();

    public IncidentViewerViewModel (IBusyPage BusyPage, IChannel Channel, eIncidentSource IncidentSource)
        : base(BusyPage, Channel)
    {
        this.IncidentSource = IncidentSource;

        // One closure is assigned to all four lists, so the search and service rules stay
        // identical across the state tabs.
        Active.Filter =
        InReview.Filter =
        Resolved.Filter =
        Archived.Filter = (entry) =>
        {
            string? filterText = SearchFilterText;

            // The service check runs first and is case-insensitive, e.g. a filter of "billing"
            // keeps entries whose TargetService is "Billing". A null service filter lets every
            // entry through this step.
            if (Filter_ServiceName != null && !string.Equals(entry.Model.TargetService, Filter_ServiceName, StringComparison.OrdinalIgnoreCase))
                return false;

            // Empty or whitespace search text keeps every entry that passed the service check.
            if (string.IsNullOrWhiteSpace(filterText))
                return true;

            // The entry matches when its Title or its Description contains the text; a null Title
            // or Description counts as no match for that field.
            return entry.Title?.ContainsInvariant(filterText) == true || entry.Description?.ContainsInvariant(filterText) == true;
        };
    }

    /// <summary>
    /// Re-runs the shared filter on all four lists. Call it after changing SearchFilterText,
    /// Filter_ServiceName or list contents.
    /// </summary>
    public void ReApplyFilter()
    {
        Active.ReApplyFilter();
        InReview.ReApplyFilter();
        Resolved.ReApplyFilter();
        Archived.ReApplyFilter();
    }

    /// <summary>
    /// Stores the text first so the closure sees it, then refilters all lists.
    /// </summary>
    public void ReApplyFilter (string? text)
    {
        SearchFilterText = text;

        ReApplyFilter();
    }

    /// <summary>
    /// Deletes one incident on the server and, only after success, drops it from the local lists
    /// without a full Reload.
    /// </summary>
    public async Task btn_Delete_Click (IncidentMV? incident)
    {
        if (incident == null)
            return;

        // IsDeleting serves as the per-item busy marker in every single-item handler, dimming the
        // entry through Opacity while the request is pending.
        incident.IsDeleting = true;

        try
        {
            var req = new IncidentMessages.Delete.Request()
            {
                SystemIncidents = ShowSystemIncidents,
                IncidentIds = [
                    incident.Id
                ]
            };

            // Both User and System sources use the system request path; only QuantumSpace uses the
            // regular one.
            IncidentMessages.Delete.Response? resp =
                (ShowUserIncidents || ShowSystemIncidents)
                ? await Channel.SendSystemRequestAsync<IncidentMessages.Delete.Response>(req)
                : await Channel.SendRequestAsync<IncidentMessages.Delete.Response>(req);

            // A null response and a failed response both throw, so the catch block below is the
            // single error path and no local list is touched.
            if (resp == null)
                throw new Exception("No response from server");
            if (!resp.IsSuccess)
                throw new Exception(resp.Message);

            // Removes from all four lists because the handler does not check which list currently
            // holds the entry.
            Active.Remove(incident);
            InReview.Remove(incident);
            Resolved.Remove(incident);
            Archived.Remove(incident);
            // Keeps the "Showing x of y" total in step with the local removal without a reload.
            TotalIncidents--;

            Active.ReApplyFilter();
            InReview.ReApplyFilter();
            Resolved.ReApplyFilter();
            Archived.ReApplyFilter();
        }
        catch (Exception ex)
        {
            // These handlers open no busy operation before the request, so the error display is
            // wrapped in its own StartOperation and EndOperation pair.
            await StartOperation();
            await ShowOperationError("Could not mark incident as read" + Environment.NewLine + ex.Message);
            await EndOperation();
        }
        finally
        {
            // Runs on success, failure and early throw, so the entry never stays dimmed.
            incident.IsDeleting = false;
        }
    }

    /// <summary>
    /// Moves one incident to the in-review state on the server, then mirrors the move locally.
    /// </summary>
    public async Task btn_MarkInReview_Click (IncidentMV? incident)
    {
        if (incident == null)
            return;

        incident.IsDeleting = true;

        try
        {
            var req = new IncidentMessages.InReview.Request()
            {
                SystemIncidents = ShowSystemIncidents,
                IncidentIds = [
                    incident.Id
                ]
            };

            IncidentMessages.InReview.Response? resp =
                (ShowUserIncidents || ShowSystemIncidents)
                ? await Channel.SendSystemRequestAsync<IncidentMessages.InReview.Response>(req)
                : await Channel.SendRequestAsync<IncidentMessages.InReview.Response>(req);

            if (resp == null)
                throw new Exception("No response from server");
            if (!resp.IsSuccess)
                throw new Exception(resp.Message);

            // The state is updated before the list moves so the IsInReview and similar flags match
            // the list the entry lands in.
            incident.IncidentState = IncidentStates.InReview;

            // Removal from the other three lists means the call works from any starting state.
            Active.Remove(incident);
            InReview.Add(incident);
            Resolved.Remove(incident);
            Archived.Remove(incident);

            Active.ReApplyFilter();
            InReview.ReApplyFilter();
            Resolved.ReApplyFilter();
            Archived.ReApplyFilter();
        }
        catch (Exception ex)
        {
            await StartOperation();
            await ShowOperationError("Could not mark incident as read" + Environment.NewLine + ex.Message);
            await EndOperation();
        }
        finally
        {
            incident.IsDeleting = false;
        }
    }

    /// <summary>
    /// Same flow as the in-review handler, targeting the resolved state and list.
    /// </summary>
    public async Task btn_MarkResolved_Click (IncidentMV? incident)
    {
        if (incident == null)
            return;

        incident.IsDeleting = true;

        try
        {
            var req = new IncidentMessages.Resolved.Request()
            {
                SystemIncidents = ShowSystemIncidents,
                IncidentIds = [
                    incident.Id
                ]
            };

            IncidentMessages.Resolved.Response? resp =
                (ShowUserIncidents || ShowSystemIncidents)
                ? await Channel.SendSystemRequestAsync<IncidentMessages.Resolved.Response>(req)
                : await Channel.SendRequestAsync<IncidentMessages.Resolved.Response>(req);

            if (resp == null)
                throw new Exception("No response from server");
            if (!resp.IsSuccess)
                throw new Exception(resp.Message);

            incident.IncidentState = IncidentStates.Resolved;

            Active.Remove(incident);
            InReview.Remove(incident);
            Resolved.Add(incident);
            Archived.Remove(incident);

            Active.ReApplyFilter();
            InReview.ReApplyFilter();
            Resolved.ReApplyFilter();
            Archived.ReApplyFilter();
        }
        catch (Exception ex)
        {
            await StartOperation();
            await ShowOperationError("Could not mark incident as read" + Environment.NewLine + ex.Message);
            await EndOperation();
        }
        finally
        {
            incident.IsDeleting = false;
        }
    }

    /// <summary>
    /// Same flow as the in-review handler, targeting the archived state and list.
    /// </summary>
    public async Task btn_Archive_Click (IncidentMV? incident)
    {
        if (incident == null)
            return;

        incident.IsDeleting = true;

        try
        {
            var req = new IncidentMessages.Archive.Request()
            {
                SystemIncidents = ShowSystemIncidents,
                IncidentIds = [
                    incident.Id
                ]
            };

            IncidentMessages.Archive.Response? resp =
                (ShowUserIncidents || ShowSystemIncidents)
                ? await Channel.SendSystemRequestAsync<IncidentMessages.Archive.Response>(req)
                : await Channel.SendRequestAsync<IncidentMessages.Archive.Response>(req);

            if (resp == null)
                throw new Exception("No response from server");
            if (!resp.IsSuccess)
                throw new Exception(resp.Message);

            incident.IncidentState = IncidentStates.Archived;

            Active.Remove(incident);
            InReview.Remove(incident);
            Resolved.Remove(incident);
            Archived.Add(incident);

            Active.ReApplyFilter();
            InReview.ReApplyFilter();
            Resolved.ReApplyFilter();
            Archived.ReApplyFilter();
        }
        catch (Exception ex)
        {
            await StartOperation();
            await ShowOperationError("Could not mark incident as read" + Environment.NewLine + ex.Message);
            await EndOperation();
        }
        finally
        {
            incident.IsDeleting = false;
        }
    }

    /// <summary>
    /// Deletes every Active incident that currently passes the filter, after confirmation, then
    /// reloads from the server.
    /// </summary>
    public async Task btn_DeleteAll_Click ()
    {
        await StartOperation("DELETE ALL");

        try
        {
            // ToList takes a snapshot, so the removals below do not change the id set or the count
            // shown in the prompt.
            var incidents = Active.GetFiltered().ToList();

            string msg = $"Are you sure you want to delete {incidents.Count} incidents?";
            bool cont = await ShowOperationOkCancel(msg, OperationIcons.Question, "No", "Yes");
            if (!cont)
                return;

            // The snapshot's ids go out in one request; with no matching incidents the array is
            // empty and the prompt shows 0.
            var req = new IncidentMessages.Delete.Request()
            {
                SystemIncidents = ShowSystemIncidents,
                IncidentIds = incidents.Select(i => i.Id).ToArray()
            };

            // Switches the open operation from the confirmation prompt to a loading state while
            // the request runs.
            BusyOperationIcon = OperationIcons.Loading;
            BusyStatusMsg = "Deleting incidents ...";
            IncidentMessages.Delete.Response? resp =
                (ShowUserIncidents || ShowSystemIncidents)
                ? await Channel.SendSystemRequestAsync<IncidentMessages.Delete.Response>(req)
                : await Channel.SendRequestAsync<IncidentMessages.Delete.Response>(req);

            if (resp == null)
                throw new Exception("No response from server");
            if (!resp.IsSuccess)
                throw new Exception(resp.Message);

            // RemoveFromSource is applied to all four lists, although the snapshot came only from
            // Active.
            Active.RemoveFromSource(incidents);
            InReview.RemoveFromSource(incidents);
            Resolved.RemoveFromSource(incidents);
            Archived.RemoveFromSource(incidents);

            Active.ReApplyFilter();
            InReview.ReApplyFilter();
            Resolved.ReApplyFilter();
            Archived.ReApplyFilter();

            BusyStatusMsg = null;

            // The list is rebuilt from the server so counts and order match after the bulk delete.
            // Reload does nothing if another reload is already running.
            await Reload();
        }
        catch (Exception ex)
        {
            await ShowOperationError("Could not mark incident as read" + Environment.NewLine + ex.Message);
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// Clears local state, then requests the full list again. Exceptions are not caught here and
    /// reach the caller after the guard flag is reset.
    /// </summary>
    public async Task Reload()
    {
        if (IsUpdatingIncidentList)
            return;

        IsUpdatingIncidentList = true;

        try
        {
            // Lists and total are cleared before the request, so a failed request leaves them
            // empty rather than stale.
            Active.Clear();
            InReview.Clear();
            Resolved.Clear();
            Archived.Clear();

            TotalIncidents = 0;

            var req = new IncidentMessages.List.Request()
            {
                SystemIncidents = ShowSystemIncidents
            };

            var resp = (ShowUserIncidents || ShowSystemIncidents)
                ? await Channel.SendSystemRequestAsync<IncidentMessages.List.Response>(req)
                : await Channel.SendRequestAsync<IncidentMessages.List.Response>(req);

            // Either condition throws, so nothing below runs and TotalIncidents stays 0.
            if (resp == null)
                throw new Exception("No response from server." + Environment.NewLine + resp?.Message);
            if (!resp.IsSuccess)
                throw new Exception("Could not get incidents." + Environment.NewLine + resp?.Message);

            // Each category may be null in the response; a null category is skipped and its list
            // stays empty.
            if (resp.Active != null)
            {
                foreach (var m in resp.Active)
                {
                    IncidentMV entry = new()
                    {
                        Model = m,
                        PrettyText = pw(m),
                        IncidentState = IncidentStates.Active
                    };

                    Active.Add(entry);
                }
            }

            if (resp.InReview != null)
            {
                foreach (var m in resp.InReview)
                {
                    IncidentMV entry = new()
                    {
                        Model = m,
                        PrettyText = pw(m),
                        IncidentState = IncidentStates.InReview
                    };

                    InReview.Add(entry);
                }
            }

            if (resp.Resolved != null)
            {
                foreach (var m in resp.Resolved)
                {
                    IncidentMV entry = new()
                    {
                        Model = m,
                        PrettyText = pw(m),
                        IncidentState = IncidentStates.Resolved
                    };

                    Resolved.Add(entry);
                }
            }

            if (resp.Archived != null)
            {
                foreach (var m in resp.Archived)
                {
                    IncidentMV entry = new()
                    {
                        Model = m,
                        PrettyText = pw(m),
                        IncidentState = IncidentStates.Archived
                    };

                    Archived.Add(entry);
                }
            }

            // Taken from the server rather than summed from the lists, so it can exceed the number
            // of entries loaded.
            TotalIncidents = resp.TotalIncidentCount;
        }
        finally
        {
            // Cleared on both success and failure, so a failed load does not block later reloads.
            IsUpdatingIncidentList = false;
        }
    }

    /// <summary>
    /// Builds the multi-line plain-text form of one descriptor: a header line with id, type and
    /// title, then the description and indented detail lines, with the timestamp shown in both
    /// local time and UTC.
    /// </summary>
    internal static string pw (IncidentMessages.List.Response.IncidentDescriptor m)
    {
        return
            $"#{m.Id} [{m.Type}] {m.Title}{Environment.NewLine}" +
            $"   {m.Description}{Environment.NewLine}" +
            $"       RayId : {m.TargetRayId}{Environment.NewLine}" +
            $"       Entity : {m.ReportedByEntityId} ({m.ReportedByEntityType}){Environment.NewLine}" +
            $"       Timestamp (Local) : {m.Timestamp.ToLocalTime()}{Environment.NewLine}" +
            $"       Timestamp (UTC) : {m.Timestamp.ToUniversalTime()}{Environment.NewLine}" +
            $"       Deployment Version : {m.TargetDeploymentId}{Environment.NewLine}" +
            $"       Service : '{m.TargetService}' / Module : '{m.TargetModule}' / Action : '{m.TargetEndpoint}'{Environment.NewLine}";
    }

    /// <summary>
    /// Per-row view wrapper around a server descriptor; almost every property is computed from
    /// Model on read, so only IncidentState, InitExpanded, IsDeleting and PrettyText hold state of
    /// their own.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Never)]
    public sealed class IncidentMV
    {
        /// <summary>
        /// Most members below dereference Model directly, so it must be set before any of them are
        /// read.
        /// </summary>
        public IncidentMessages.List.Response.IncidentDescriptor Model { get; set; }
        public string? PrettyText;
        public long Id => Model.Id;
        public string IdStr => $"#{Model.Id}";
        public Welbelio.Glow.SDK.IncidentTypes Type => Model.Type;
        public string Title => Model.Title;
        public string Description => Model.Description;
        /// <summary>
        /// Description trimmed by Clamp with a length of 400 and a "..." marker; null when the
        /// description is null.
        /// </summary>
        public string? DescriptionShort => Model.Description?.Clamp(400, "...");
        public DateTime TimestampLocal => Model.Timestamp.ToLocalTime();
        public DateTime TimestampUTC => Model.Timestamp.ToUniversalTime();
        /// <summary>
        /// Recomputed on every read from the current UTC time, so the "( ... ago )" text changes as
        /// time passes.
        /// </summary>
        public string TimestampPassed => "( " + (DateTime.UtcNow - Model.Timestamp).HumanFriendlyTimeSpan() + " ago )";
        /// <summary>
        /// Shown only for repeated reports, e.g. a Count of 3 gives "(3)", while a Count of 1 gives
        /// null.
        /// </summary>
        public string? ReportedTimesStr => Model.Count > 1 ? $"({Model.Count})" : null;
        public string? DataType => Model?.DataType;
        /// <summary>
        /// Same value as DataType passed through Clamp with a length of 1024 and a "..." marker.
        /// </summary>
        public string? DataTypeClamped => Model?.DataType?.Clamp(1024, "...");

        public bool InitExpanded { get; set; }

        public IncidentStates IncidentState { get; set; }
        public bool IsActive => IncidentState == IncidentStates.Active;
        public bool IsInReview => IncidentState == IncidentStates.InReview;
        public bool IsResolved => IncidentState == IncidentStates.Resolved;
        public bool IsArchived => IncidentState == IncidentStates.Archived;

        /// <summary>
        /// Set and cleared by the single-item handlers around their server request.
        /// </summary>
        public bool IsDeleting { get; set; } = false;
        public bool IsNotDeleting => !IsDeleting;
        /// <summary>
        /// 0.5 while a request for this entry is pending, 1 otherwise.
        /// </summary>
        public double Opacity => IsDeleting ? 0.5 : 1;
        public bool IsException => Model.Flags.HasFlag(Welbelio.Glow.SDK.IncidentFlags.Exception);
        
        /// <summary>
        /// False for both a null and a zero-length Data.
        /// </summary>
        public bool HasData => Model.Data != null && Model.Data.Length > 0;
    }

    /// <summary>
    /// Marks incidents resolved on the server by state filter rather than by id, after
    /// confirmation. The local lists are not updated or reloaded here.
    /// </summary>
    public async Task btn_MarkAllAsResolved_Click (IncidentStates? filterState)
    {
        await StartOperation("MARK RESOLVED");

        try
        {
            string msg = "Are you sure you want to mark all incidents as resolved ?";

            bool response = await ShowOperationOkCancel(msg, OperationIcons.Question, "Cancel", "OK");

            if (!response)
                return;

            BusyOperationIcon = OperationIcons.Loading;

            // A null id list plus FilterState means the request names no individual incidents;
            // filterState may itself be null.
            var req = new IncidentMessages.Resolved.Request()
            {
                SystemIncidents = ShowSystemIncidents,
                IncidentIds = null,
                FilterState = filterState
            };

            IncidentMessages.Resolved.Response? resp;
            // Same routing as the other handlers, written the other way round: QuantumSpace takes
            // the regular path, any other source the system path.
            if (IncidentSource == IncidentViewerViewModel.eIncidentSource.QuantumSpace)
                resp = await Channel.SendRequestAsync<IncidentMessages.Resolved.Response>(req);
            else
                resp = await Channel.SendSystemRequestAsync<IncidentMessages.Resolved.Response>(req);

            // A failed response is shown and the method returns; the finally block still closes
            // the operation.
            if (resp == null || !resp.IsSuccess)
            {
                await ShowOperationError("Could not resolve incidents" + Environment.NewLine + resp?.Message?.WrapWithParenthesis());
                return;
            }

            await ShowOperationSuccess("Incidents marked as resolved successfully!");
        }
        catch (Exception ex)
        {
            // Exceptions are passed to DebugEx.Assert instead of being shown to the user;
            // EndOperation still runs.
            DebugEx.Assert(ex, "Unhandled exception");
        }
        finally
        {
            // Runs on every exit, including the cancel return, so the operation opened at the
            // start is always closed.
            await EndOperation();
        }
    }

    /// <summary>
    /// Mirrors the mark-all-resolved handler, but sends an Archive request with the same null-id
    /// and FilterState shape.
    /// </summary>
    public async Task btn_MarkAllAsArchived_Click (IncidentStates? filterState)
    {
        await StartOperation("MARK ARCHIVED");

        try
        {
            string msg = "Are you sure you want to mark all incidents as archived ?";

            bool response = await ShowOperationOkCancel(msg, OperationIcons.Question, "Cancel", "OK");

            if (!response)
                return;

            BusyOperationIcon = OperationIcons.Loading;

            var req = new IncidentMessages.Archive.Request()
            {
                SystemIncidents = ShowSystemIncidents,
                IncidentIds = null,
                FilterState = filterState
            };

            IncidentMessages.Archive.Response? resp;
            if (IncidentSource == IncidentViewerViewModel.eIncidentSource.QuantumSpace)
                resp = await Channel.SendRequestAsync<IncidentMessages.Archive.Response>(req);
            else
                resp = await Channel.SendSystemRequestAsync<IncidentMessages.Archive.Response>(req);

            if (resp == null || !resp.IsSuccess)
            {
                await ShowOperationError("Could not archive incidents" + Environment.NewLine + resp?.Message?.WrapWithParenthesis());
                return;
            }

            await ShowOperationSuccess("Incidents marked as archived successfully!");
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// Asks the server to delete all archived incidents through the PurgeArchived flag, with no id
    /// list.
    /// </summary>
    public async Task btn_PurgeArchived_Click ()
    {
        await StartOperation("PURGE ARCHIVED");

        try
        {
            string msg = "Are you sure you want to delete all archived incidents ?";
            bool response = await ShowOperationOkCancel(msg, OperationIcons.Question, "Cancel", "Delete!");

            if (!response)
                return;

            BusyOperationIcon = OperationIcons.Loading;

            // No IncidentIds are set, so the PurgeArchived flag alone selects which incidents go.
            var req = new IncidentMessages.Delete.Request()
            {
                SystemIncidents = ShowSystemIncidents,
                PurgeArchived = true
            };

            IncidentMessages.Delete.Response? resp;
            if (IncidentSource == IncidentViewerViewModel.eIncidentSource.QuantumSpace)
                resp = await Channel.SendRequestAsync<IncidentMessages.Delete.Response>(req);
            else
                resp = await Channel.SendSystemRequestAsync<IncidentMessages.Delete.Response>(req);

            if (resp == null || !resp.IsSuccess)
            {
                await ShowOperationError("Could not delete archived incidents" + Environment.NewLine + resp?.Message?.WrapWithParenthesis());
                return;
            }

            // Reports the server's Deleted count, e.g. "5 archived incidents deleted
            // successfully!". The local Archived list is left as it is until the next Reload.
            await ShowOperationSuccess($"{resp.Deleted} archived incidents deleted successfully!");
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
        }
        finally
        {
            await EndOperation();
        }
    }
}
