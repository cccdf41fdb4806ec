    /*
     * Code-behind for a Blazor component that creates a queue job through AppJobCreatorViewModel.
     * The view model is built from the initial parameters, loaded once after BusyPage reports it
     * is initialized, and saved on demand, with a successful save raising OnCompleted.
     */
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.Logging;
    using Microsoft.JSInterop;
    using Welbelio.Glow.Base.Blaze.ViewModels;
    using Welbelio.Glow.Base.Blaze.ViewModels.Components.AppJobs;
    using Welbelio.Glow.SDK;

    namespace Welbelio.Glow.Blaze.Components.AppJobs;

    public partial class AppJobCreator
    {
        [Inject]
        private ILogger<AppJobCreator> logger { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        private AppJobCreatorViewModel ViewModel { get; set; }

        #region Parameters

        [Parameter]
        public IBusyPage BusyPage { get; set; }

        [Parameter]
        public IChannel Channel { get; set; }

        [Parameter]
        public long QuantumSpaceId { get; set; }

        [Parameter]
        public long QueueId { get; set; }

        [Parameter]
        public string QueueName { get; set; }

        [Parameter]
        public EventCallback OnCompleted { get; set; } // output

        #endregion Parameters

        #region Properties
        
        bool IsBusy { get; set; }

        #endregion Properties

        /// <summary>
        /// True only until the first OnParametersSetAsync ends, so Load runs once although Blazor
        /// repeats that call whenever parameters change.
        /// </summary>
        private bool firstLoad = true;

        protected override void OnInitialized()
        {
            // Parameters are captured once; later QuantumSpaceId or QueueId changes never reach
            // this view model.
            ViewModel = new AppJobCreatorViewModel(BusyPage, Channel,QuantumSpaceId, QueueId);
        }

        protected override async Task OnParametersSetAsync()
        {
            IsBusy = true;
            try
            {
                bool changed = firstLoad;
                await BusyPage.Initialized;

                if (changed)
                {
                    await (ViewModel?.Load() ?? Task.CompletedTask);
                }
            }
            catch (Exception e)
            {
                await BusyPage.ShowOperationError(e);
            }
            finally
            {
                // Set in finally, so a failed first Load is not retried.
                firstLoad = false;
                IsBusy = false;
            }
        }


        async Task Save()
        {
            // OnCompleted fires only when SaveChanges yields true; without a view model
            // TaskEx.False is awaited instead.
            if(await (ViewModel?.SaveChanges()??TaskEx.False))
            {
                await OnCompleted.InvokeAsync();
            }
        }
    }
