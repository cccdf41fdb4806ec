/*
 * Backs a form for creating one app job on a given queue within a quantum space. The bound
 * properties are filled by the UI, and SaveChanges asks for confirmation. It then packs them into
 * an AppJobDesc inside a Request and sends it over the channel. The outcome is reported through
 * the base class's dialog helpers. Each save is bracketed by StartOperation and EndOperation, the
 * latter in a finally block.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.AddEditJob;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.AppJobs
{
    [System.ComponentModel.EditorBrowsable(state: System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class AppJobCreatorViewModel : ViewModelBase
    {
        private const string msgBoxTitle = "AppJobs";

        public long QuantumSpaceId { get; set; }
        public long QueueId { get; set; }
        public int MaxRetries { get; set; } = 20;
        public AppJobTypes JobType { get; set; }
        public string? Description { get; set; }
        /// <summary>
        /// Defaults to an empty JSON object, matching the JSON serializer chosen in SaveChanges.
        /// </summary>
        public string? RequestData { get; set; } = "{}";
        public bool SuppressIncidents { get; set; }
        public string? CronExpression { get; set; }
        public List<FilterTagEntry>? Tags { get; set; }

        public AppJobCreatorViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId, long QueueId) : base(BusyPage, Channel)
        {
            this.QuantumSpaceId = QuantumSpaceId;
            this.QueueId = QueueId;
        }

        public async Task Load()
        {

        }

        public async Task AddNewTagntry()
        {
            // Tags stays null until the first entry is added, and a null list sends null tags.
            Tags ??= new List<FilterTagEntry>();
            Tags.Add(new FilterTagEntry());
        }

        public async Task<bool> SaveChanges()
        {
            await StartOperation();
            // The source is published through the base property and disposed when SaveChanges
            // returns.
            using var c = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();
            var retVal = false;
        
            try
            {
                // Declining returns false without sending, but the finally block still calls
                // EndOperation.
                if (!await ShowOperationOkCancel("Are you sure you want to create job?", OperationIcons.Question, "Cancel", "Yes"))
                    return false;

                BusyOperationIcon = OperationIcons.Loading;
                BusyStatusMsg = "Creating job...";

                // Flags start empty, and only the SuppressIncidents bit is ever set here.
                AppJobDesc.eFlags flags = 0;

                if (SuppressIncidents)
                    flags |= AppJobDesc.eFlags.SuppressIncidents;

                // A fresh RayId is generated per save with no parent, and RequestData text is sent
                // as UTF-8 bytes.
                var jobDesc = new AppJobDesc()
                {
                    Flags = flags,
                    Description = Description,
                    Serializer = AppDataSerializer.JSON,
                    JobType = JobType,
                    RayId = RayId.Generate().ToString(),
                    ParentRayId = null,
                    MaxRetries = MaxRetries,
                    CronExpression = CronExpression,
                    Tags = Tags?.ToDictionaryEx(keySelector: e => e.Key, valueSelector: e => e.Value),
                    RequestData = (RequestData == null ? null : Encoding.UTF8.GetBytes(RequestData)),
                };
                var req = new Request()
                {
                    QueueId = QueueId,
                    Job = jobDesc
                };

                var jobInfoResponse = await Channel.SendRequestAsync<Response>(req);

                // A missing or unsuccessful response is turned into an exception so the general
                // catch shows it, with any server message appended in parentheses.
                if (jobInfoResponse == null || !jobInfoResponse.IsSuccess)
                    throw new Exception("Could not create job" + Environment.NewLine + jobInfoResponse?.Message?.WrapWithParenthesis());

                await ShowOperationSuccess("Job created successfully with Id " + jobInfoResponse.JobId.ToString());
                retVal = true;

            }
            catch (OperationCanceledException cex)
            {
                // This catch sits before the general one so a cancellation is reported as a
                // cancellation, not an error.
                await ShowOperationCancelled(cex);
                retVal = false;
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex);
                retVal = false;
            }
            finally
            {
                await EndOperation();
            }

            return retVal;
        }
    }
}
