/*
 * A view model that creates a new job or edits an existing one. It loads a job over the channel
 * when it has an id. It holds the job's fields for editing, checks them, and sends an add/edit
 * request. It also builds readable confirmation text for the five purge kinds. Category and the
 * typed SubCategory_* properties all read and write one integer. Setting Category clears it, so
 * Category must be assigned before any subcategory. Each purge kind has its own metadata object,
 * but only the one that matches the current Category and SubCategory pair is loaded from JSON or
 * sent.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Welbelio;
using Welbelio.Glow.API.Internal;
using Metrics = Welbelio.Glow.API.Internal.Lighthouse.Jobs.Metrics;
using AppJobs = Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppJobs;
using AppStateMachines = Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppStateMachines;
using AddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.AddEdit;
using View = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.View;
using Welbelio.Glow.Base.Blaze;
using Welbelio.SPChannel;
using Cronos;
using System.Collections.Generic;
using System;


namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Jobs;
// Inside the namespace, so that these aliases win over the Pages.Dashboard.Logs/Archives namespaces.
using Logs = Welbelio.Glow.API.Internal.Lighthouse.Jobs.Logs;
using Archives = Welbelio.Glow.API.Internal.Lighthouse.Jobs.Archives;
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AddEditViewModel : ViewModelBase
    {
        /// <summary>
        /// Null means a new job. LoadAsync then fetches nothing, and the save request carries a
        /// null Id.
        /// </summary>
        public readonly long? EditingId;
        public bool IsEditing => EditingId is not null;
        public AddEditViewModel(
            IBusyPage BusyPage,
            IChannel Channel,
            long? EditingId
        ) : base(BusyPage, Channel)
        {
            this.EditingId = EditingId;
        }

        /// <summary>
        /// Only when editing, fetches the job by id and copies its fields into the properties. If
        /// the response is missing or unsuccessful, it throws with the server message appended.
        /// When not editing, the defaults stay: IsEnabled true and empty metadata objects.
        /// </summary>
        public async Task LoadAsync()
        {
            if (IsEditing)
            {
                var req = new View.Request()
                {
                    Id = EditingId!.Value
                };
                var resp = await Channel.SendRequestAsync<View.Response>(req);
                // The `!= true` test treats a null response and IsSuccess == false the same way.
                if (resp?.IsSuccess != true)
                    throw new Exception($"Could not get Job{Environment.NewLine}{resp?.Message?.WrapWithParenthesis()}");

                Name = resp.Name;
                Description = resp.Description;
                IsEnabled = resp.IsEnabled;
                CronExpression = resp.CronExpression;
                // Category must be set before SubCategory because the Category setter resets
                // SubCategory to 0. Swapping these two lines would wipe the loaded subcategory.
                Category = resp.Category;
                SubCategory = resp.SubCategory;
                Flags = resp.Flags;

                // Only the metadata matching the loaded category and purge subcategory is parsed;
                // the others keep their fresh defaults. If parsing yields null, `?? new()` keeps
                // the property non-null.
                if (Category == JobCategories.Logs && SubCategory_Logs == Logs.JobSubCategories.Purge)
                    Metadata_Logs_Purge = resp.Metadata.FromJSON<Logs.Purge.Metadata>() ?? new();
                else if (Category == JobCategories.Archives && SubCategory_Archives == Archives.JobSubCategories.Purge)
                    Metadata_Archives_Purge = resp.Metadata.FromJSON<Archives.Purge.Metadata>() ?? new();
                else if (Category == JobCategories.Metrics && SubCategory_Metrics == Metrics.JobSubCategories.Purge)
                    Metadata_Metrics_Purge = resp.Metadata.FromJSON<Metrics.Purge.Metadata>() ?? new();
                else if (Category == JobCategories.AppJobs && SubCategory_AppJobs == AppJobs.JobSubCategories.Purge)
                    Metadata_AppJobs_Purge = resp.Metadata.FromJSON<AppJobs.Purge.Metadata>() ?? new();
                else if (Category == JobCategories.AppStateMachines && SubCategory_AppStateMachines == AppStateMachines.JobSubCategories.Purge)
                    Metadata_AppStateMachines_Purge = resp.Metadata.FromJSON<AppStateMachines.Purge.Metadata>() ?? new();
            }
        }

        public string Name { get; set; }
        public bool IsEnabled { get; set; } = true;
        public string Description { get; set; }

        public JobFlags Flags { get; set; }
        private JobCategories _Category { get; set; }
        public JobCategories Category
        {
            get => _Category;
            // Changing category clears SubCategory to 0, so a number from another category's enum
            // is never carried over. Saving then fails with the "valid Sub-category" error until a
            // new one is picked.
            set
            {
                _Category = value;
                SubCategory = default;
            }
        }
        /// <summary>
        /// One raw integer shared by all category-specific subcategory enums. btn_Save_Click treats
        /// 0 as unset.
        /// </summary>
        public int SubCategory { get; set; }
        /// <summary>
        /// Each typed view below casts the same SubCategory integer, so only the one that matches
        /// Category holds a meaningful value.
        /// </summary>
        public Logs.JobSubCategories SubCategory_Logs
        {
            get => (Logs.JobSubCategories)SubCategory;
            set => SubCategory = (int)value;
        }
        public Archives.JobSubCategories SubCategory_Archives
        {
            get => (Archives.JobSubCategories)SubCategory;
            set => SubCategory = (int)value;
        }
        public Metrics.JobSubCategories SubCategory_Metrics
        {
            get => (Metrics.JobSubCategories)SubCategory;
            set => SubCategory = (int)value;
        }
        public AppJobs.JobSubCategories SubCategory_AppJobs
        {
            get => (AppJobs.JobSubCategories)SubCategory;
            set => SubCategory = (int)value;
        }
        public AppStateMachines.JobSubCategories SubCategory_AppStateMachines
        {
            get => (AppStateMachines.JobSubCategories)SubCategory;
            set => SubCategory = (int)value;
        }

        // Cron Expression, e.g. "0 17 ? * MON-FRI"
        public string CronExpression { get; set; }

        /// <summary>
        /// One metadata instance is kept for each purge kind, so switching category in the form
        /// does not lose entries already made. Only the matching one is sent on save.
        /// </summary>
        public Logs.Purge.Metadata Metadata_Logs_Purge { get; set; } = new();
        public Archives.Purge.Metadata Metadata_Archives_Purge { get; set; } = new();
        public Metrics.Purge.Metadata Metadata_Metrics_Purge { get; set; } = new();
        public AppJobs.Purge.Metadata Metadata_AppJobs_Purge { get; set; } = new();
        public AppStateMachines.Purge.Metadata Metadata_AppStateMachines_Purge { get; set; } = new();

        // SAVE
        public async Task<bool> btn_Save_Click()
        {
            string msg;
            var result = false;

            await this.StartOperation("SAVING JOB");
            try
            {
                // Checks run in order: category, then subcategory, then cron syntax. The first
                // failure is reported and nothing is sent.
                if (Category == JobCategories.None)
                    throw new Exception("Job must have a valid category");
                if (SubCategory == default)
                    throw new Exception("Job must have a valid Sub-category");

                var flags = default(JobFlags);

                // The parsed value is thrown away; this line only checks the syntax. A malformed
                // expression throws CronFormatException, which the first catch reports with an
                // "Invalid Cron expression" prefix.
                _ = Cronos.CronExpression.Parse(CronExpression);

                // Stays null for any category and subcategory pair that is not one of the five
                // purge kinds.
                string? metadata = null;
                if (Category == JobCategories.Logs && SubCategory_Logs == Logs.JobSubCategories.Purge)
                    metadata = Metadata_Logs_Purge.ToJSON();
                else if (Category == JobCategories.Archives && SubCategory_Archives == Archives.JobSubCategories.Purge)
                    metadata = Metadata_Archives_Purge.ToJSON();
                else if (Category == JobCategories.Metrics && SubCategory_Metrics == Metrics.JobSubCategories.Purge)
                    metadata = Metadata_Metrics_Purge.ToJSON();
                else if (Category == JobCategories.AppJobs && SubCategory_AppJobs == AppJobs.JobSubCategories.Purge)
                    metadata = Metadata_AppJobs_Purge.ToJSON();
                else if (Category == JobCategories.AppStateMachines && SubCategory_AppStateMachines == AppStateMachines.JobSubCategories.Purge)
                    metadata = Metadata_AppStateMachines_Purge.ToJSON();

                var req = new AddEdit.Request()
                {
                    Id = EditingId,

                    Name = Name,
                    Description = Description,
                    IsEnabled = IsEnabled,

                    Category = Category,
                    SubCategory = SubCategory,
                    CronExpression = CronExpression,
                    Flags = flags,
                    Metadata = metadata,
                };
                var resp = await Channel.SendRequestAsync<AddEdit.Response>(req);
                // As in LoadAsync, a null response and an unsuccessful one both become an
                // exception whose message is shown by the general catch.
                if (resp?.IsSuccess != true)
                    throw new Exception($"Could not save Job{Environment.NewLine}{resp?.Message?.WrapWithParenthesis()}");

                await this.ShowOperationSuccess("Job has been saved successfully!");
                result = true;
            }
            catch (CronFormatException ex)
            {
                await this.ShowOperationError("Invalid Cron expression : " + ex.Message);
            }
            catch (Exception ex)
            {
                await this.ShowOperationError(ex.Message);
            }
            finally { await this.EndOperation(); }

            return result;

        }






        /// <summary>
        /// Builds the log purge summary. The level range always comes first, followed by one line
        /// for each wildcard filter that is set and then the date and volume rules. Items are
        /// joined with a comma and a blank line.
        /// </summary>
        public string CreateLogPurgConfirmMessage()
        {
            // Turns a wildcard pattern into text. For example, "*err*" gives "contains 'err'",
            // "*err" gives "ends with 'err'", "err*" gives "starts with 'err'", and plain "err"
            // gives "contains 'err'". A blank value or a lone "*" returns null, meaning no filter.
            static string? describeFilter(string? value, string uiText)
            {
                value = value.TrimOrNull();
                if (value is null || value == "*")
                    return null;
                else if (value[0] == '*' && value[^1] == '*')
                    return uiText + " contains '" + value[1..^1] + "'";
                else if (value[0] == '*')
                    return uiText + " ends with '" + value[1..] + "'";
                else if (value[^1] == '*')
                    return uiText + " starts with '" + value[..^1] + "'";
                else
                    return uiText + " contains '" + value + "'";
            }

            var md = Metadata_Logs_Purge;

            var items = new List<string>();
            var token = Environment.NewLine + Environment.NewLine;
            items.Add($"With logging level minimum '{md.MinLogLevel}' and maximum '{md.MaxLogLevel}'");
            items.Add(describeFilter(md.RayTag, "RayTag"));
            items.Add(describeFilter(md.ServiceName, "Service Name"));
            items.Add(describeFilter(md.ModuleName, "Module Name"));
            items.Add(describeFilter(md.ActionName, "Action Name"));
            items.Add(describeFilter(md.Category, "Category"));
            items.Add(describeFilter(md.LogMessage, "Log Message"));
            // ByDate and ByVolume are independent, so both lines can appear together.
            if (md.ByDate)
                items.Add($"Entries older than {md.Date_OlderThan} days old");
            if (md.ByVolume)
                items.Add($"Keep {md.Volume_KeepLatest} latest entries");
            // The null entries that describeFilter returns for unset filters are dropped before
            // joining.
            return string.Join(',' + token, items.WhereNotNullOrWhitespace());
        }

        /// <summary>
        /// Same layout as the log summary. When neither ByDate nor ByVolume is set, the text warns
        /// that every archive is deleted.
        /// </summary>
        public string CreateArchivePurgConfirmMessage()
        {
            var md = Metadata_Archives_Purge;

            var items = new List<string>();
            var token = Environment.NewLine + Environment.NewLine;
            if (md.ByDate)
                items.Add($"Delete archives older than {md.Date_OlderThan} days old");
            if (md.ByVolume)
                items.Add($"Keep {md.Volume_KeepLatest} latest archives");
            if (!md.ByDate && !md.ByVolume)
                items.Add("Delete ALL archives");
            return string.Join(',' + token, items.WhereNotNullOrWhitespace());
        }

        /// <summary>
        /// Metrics purges are described by age only; no flag is checked.
        /// </summary>
        public string CreateMetricsPurgConfirmMessage()
        {
            var md = Metadata_Metrics_Purge;

            var items = new List<string>();
            var token = Environment.NewLine + Environment.NewLine;
            items.Add($"Delete metrics older than {md.Date_OlderThan} days old");
            return string.Join(',' + token, items.WhereNotNullOrWhitespace());
        }

        /// <summary>
        /// Describes the job-type and state filters as one combined first item, followed by the
        /// date and volume rules. If either filter list is empty, an error sentence is returned in
        /// place of the summary.
        /// </summary>
        public string CreateAppJobsPurgConfirmMessage()
        {
            void addState(List<string> stateLst, bool add, string name)
            {
                if (add)
                    stateLst.Add(name);
            }

            var md = Metadata_AppJobs_Purge;

            var items = new List<string>();
            var token = Environment.NewLine + Environment.NewLine;

            List<string> jobTypeFilter = new();
            addState(jobTypeFilter, md.Filter_OneTime, "One-Time");
            addState(jobTypeFilter, md.Filter_Recurring, "Recurring");
            // With only two job types, a count of 2 means both were chosen, which is described as
            // "ANY type".
            switch (jobTypeFilter.Count)
            {
                case 0:
                    return "Invalid filter. No Job Types have been specified!";
                case 1:
                    items.Add("From jobs of type " + jobTypeFilter[0]);
                    break;
                default:
                    if (md.Filter_OneTime && md.Filter_Recurring)
                        items.Add("From jobs of ANY type");
                    else
                        items.Add("From jobs of types " + string.Join(" or ", jobTypeFilter));
                    break;
            }

            List<string> stateFilter = new();
            addState(stateFilter, md.Filter_Completed, "Completed");
            addState(stateFilter, md.Filter_Pending, "Pending");
            addState(stateFilter, md.Filter_Scheduled, "Scheduled");
            addState(stateFilter, md.Filter_Running, "Running");
            addState(stateFilter, md.Filter_Failed, "Failed");
            addState(stateFilter, md.Filter_Faulted, "Faulted");
            addState(stateFilter, md.Filter_Canceled, "Canceled");
            // items[0] always exists here because the job-type switch either added an item or
            // returned early. The state text is appended to that first item rather than added as a
            // new line.
            switch (stateFilter.Count)
            {
                case 0:
                    return "Invalid filter. No States have been specified!";
                case 1:
                    items[0] += " and with state " + stateFilter[0];
                    break;
                default:
                    // If all seven states are set, the text reads "ANY state". Otherwise the
                    // chosen states are joined with "or"; for example, Completed and Failed give
                    // "and with states Completed or Failed".
                    if (md.Filter_Completed && md.Filter_Pending && md.Filter_Scheduled && md.Filter_Running && md.Filter_Failed && md.Filter_Faulted && md.Filter_Canceled)
                        items[0] += " and with ANY state";
                    else
                        items[0] += " and with states " + string.Join(" or ", stateFilter);
                    break;
            }

            if (md.ByDate)
                items.Add($"Delete older than {md.Date_OlderThan} days old");
            if (md.ByVolume)
                items.Add($"Keep {md.Volume_KeepLatest} latest jobs");
            // With no age or count limit, every job matching the filters is deleted, and the text
            // says so.
            if (!md.ByDate && !md.ByVolume)
                items.Add("Delete ALL jobs");
            return string.Join(',' + token, items.WhereNotNullOrWhitespace());
        }

        /// <summary>
        /// Follows the same pattern as the AppJobs summary, but with only a state filter over four
        /// states. The state text becomes its own first item.
        /// </summary>
        public string CreateAppStateMachinesPurgConfirmMessage()
        {
            void addState(List<string> stateLst, bool add, string name)
            {
                if (add)
                    stateLst.Add(name);
            }

            var md = Metadata_AppStateMachines_Purge;

            var items = new List<string>();
            var token = Environment.NewLine + Environment.NewLine;

            List<string> stateFilter = new();
            addState(stateFilter, md.Filter_Completed, "Completed");
            addState(stateFilter, md.Filter_Running, "Running");
            addState(stateFilter, md.Filter_Faulted, "Faulted");
            addState(stateFilter, md.Filter_Canceled, "Canceled");
            switch (stateFilter.Count)
            {
                case 0:
                    return "Invalid filter. No States have been specified!";
                case 1:
                    items.Add("From fsm with state " + stateFilter[0]);
                    break;
                default:
                    // All four states set reads as "ANY state"; otherwise the chosen states are
                    // listed with "or".
                    if (md.Filter_Completed && md.Filter_Running && md.Filter_Faulted && md.Filter_Canceled)
                        items.Add("From fsm with ANY state");
                    else
                        items.Add("From fsm with states " + string.Join(" or ", stateFilter));
                    break;
            }

            if (md.ByDate)
                items.Add($"Delete older than {md.Date_OlderThan} days old");
            if (md.ByVolume)
                items.Add($"Keep {md.Volume_KeepLatest} latest jobs");
            if (!md.ByDate && !md.ByVolume)
                items.Add("Delete ALL jobs");
            return string.Join(',' + token, items.WhereNotNullOrWhitespace());
        }
    }
