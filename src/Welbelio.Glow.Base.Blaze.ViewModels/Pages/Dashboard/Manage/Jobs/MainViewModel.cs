/*
 * Fetches the job list over the channel, wraps each job in a JobMV and shows the wrapped jobs
 * through a text filter. A chosen job can be deleted after a confirmation prompt. The filter
 * delegate set in the constructor reads FilterText each time it runs, so a new text takes effect
 * only when ReApplyFilter is called. Deleting runs inside a busy operation and then calls
 * LoadAsync, so the list is rebuilt from a fresh response rather than edited in place.
 */
using Welbelio.Glow.API.Internal;
using DeleteJob = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.Delete;
using ListJobs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.List;
using Welbelio.VFSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Jobs;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
    private const string msgBoxTitle = "Job";

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class JobMV
    {
        public ListJobs.Response.Job? Model { get; set; }

        /// <summary>
        /// Unlike the other properties, Id has no fallback and throws when Model is null.
        /// </summary>
        public long Id => (Model ??  throw new NullReferenceException()).Id;
        public string? Name => Model?.Name;
        public string? Description => Model?.Description;
        public bool IsEnabled => Model?.IsEnabled ?? false;
        public string UIText => $"""
                              {Model!.Description}
                                Category : {Model.Category}.{subCategoryText(Model.Category, Model.SubCategory)}
                                Cron exp : {Model.CronExpression}
                              """;
    }

    public Welbelio.VFFilteredList<JobMV> Jobs { get; } = new();
    public List<JobMV> Jobs_Filtered => Jobs.GetFiltered();
    public string? FilterText { get; private set; }
    public void ReApplyFilter() => Jobs.ReApplyFilter();

    /// <summary>
    /// FilterText must be set before re-applying, because the filter reads it at evaluation time
    /// rather than capturing it.
    /// </summary>
    public void ReApplyFilter(string text)
    {
        FilterText = text;
        ReApplyFilter();
    }

    public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
    {
        Jobs.Filter = o =>
        {
            string? txt = FilterText;
            // Items that are not JobMV pass through, and so does any item when the filter text is
            // null, empty or whitespace, so a blank filter shows every job; otherwise a null Name
            // or Description counts as no match.
            if (o is not JobMV _user || string.IsNullOrWhiteSpace(txt)) return true;
            return (_user.Model?.Name?.ContainsInvariant(txt) ?? false) || (_user.Model?.Description?.ContainsInvariant(txt) ?? false);
        };
    }

    public async Task LoadAsync()
    {
        ListJobs.Request req = new();
        ListJobs.Response? res = await Channel.SendRequestAsync<ListJobs.Response>(req);
        // A null response and an unsuccessful one both throw, with the response message appended
        // in parentheses, and the current list is left as it was.
        if (res is null || !res.IsSuccess) throw new Exception("Could not get Jobs" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
        // Clearing first makes each load replace the list, and a response with null Jobs leaves it
        // empty.
        Jobs.Clear();
        if (res.Jobs is not null)
            foreach (ListJobs.Response.Job job in res.Jobs)
                Jobs.Add(new JobMV()
                {
                    Model = job
                });
    }

    public async Task btn_Delete_Job_Click(JobMV ctx)
    {
        // Every exit from here, including the early returns and a declined prompt, reaches
        // EndOperation in the finally block.
        await StartOperation(msgBoxTitle, "");
        try
        {
            if (ctx is null)
            {
                await ShowOperationError("No Job selected!");
                return;
            }

            string txt = $"""
                          Are you sure you want to delete Job '{ctx.Model!.Name}'?
                          """;
            if (await ShowOperationOkCancel(txt, OperationIcons.Question, "Cancel", "Delete!", true) is false) return;

            BusyOperationIcon = OperationIcons.Loading;
            DeleteJob.Request req = new()
            {
                Id = ctx.Id
            };
            DeleteJob.Response? res = await Channel.SendRequestAsync<DeleteJob.Response>(req);
            if (res is null || !res.IsSuccess)
            {
                await ShowOperationError("Could not delete Job" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
                return;
            }

            // If this reload throws, the catch below shows its message even though the delete
            // already succeeded.
            await LoadAsync();
            await ShowOperationSuccess("Job deleted successfully!");
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            await ShowOperationError(ex.Message);
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// Casts the raw number to the subcategory enum of the given category and returns the member
    /// name; a number with no matching member prints as digits, for example 7 gives "7", and any
    /// other category gives null, which UIText renders as empty text.
    /// </summary>
    static string? subCategoryText(JobCategories category, int subCategory)
    {
        return category switch
        {
            JobCategories.Logs => ((API.Internal.Lighthouse.Jobs.Logs.JobSubCategories)subCategory).ToString(),
            JobCategories.Archives => ((API.Internal.Lighthouse.Jobs.Archives.JobSubCategories)subCategory).ToString(),
            JobCategories.Metrics => ((API.Internal.Lighthouse.Jobs.Metrics.JobSubCategories)subCategory).ToString(),
            JobCategories.AppJobs => ((API.Internal.Lighthouse.Jobs.AppJobs.JobSubCategories)subCategory).ToString(),
            JobCategories.AppStateMachines => ((API.Internal.Lighthouse.Jobs.AppStateMachines.JobSubCategories)subCategory).ToString(),
            _ => null
        };
    }
}
