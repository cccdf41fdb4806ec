/*
 * Shows a health-checks tree in a Blazor component. On initialization it builds an
 * InspectorViewModel from its parameters and loads it once, after the busy page is initialized.
 * Reload runs the load again inside a busy operation that shows any error. ServicesSetItems wraps
 * each view-model item in a presenter so MudBlazor's tree can walk child items.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components.HealthChecksInspector;
using Welbelio.Glow.Base.GUI;
using static Welbelio.Glow.Base.Blaze.ViewModels.Components.HealthChecksInspector.InspectorViewModel;

namespace Welbelio.Glow.Blaze.Components.HealthChecksInspector
{
    public partial class Inspector : ComponentBase
    {
        #region Private Properties

        [Inject]
        private ILogger<Inspector> logger { get; set; }

        /// <summary>
        /// Built in OnInitialized from the parameter values at that moment, so later parameter
        /// changes do not rebuild it.
        /// </summary>
        InspectorViewModel ViewModel { get; set; }
        [Parameter]
        public IBusyPage BusyPage { get; set; }

        [Parameter]
        public IChannel Channel { get; set; }

        [Parameter]
        public long QuantumSpaceId { get; set; }

        double splitter_Dimension { get; set; } = 30;

        /// <summary>
        /// Recomputed on every read, so each render gets fresh presenter objects.
        /// </summary>
        private IReadOnlyCollection<TreeItemData<ITreeItemData>> ServicesSetItems => ViewModel.ServicesSet
            .Select(d => new TreeItemDataPresenter(d))
            .ToList();

        #region TreeItemDataPresenter

        sealed class TreeItemDataPresenter : TreeItemData<ITreeItemData>
        {
            #region Public Properties
            /// <summary>
            /// Children are wrapped again on each access, which lets the tree descend to any depth.
            /// </summary>
            public IReadOnlyCollection<TreeItemDataPresenter> TreeItems => Value.TreeItems.Select(d => new TreeItemDataPresenter(d)).ToList();
            #endregion Public Properties

            #region Constructors
            public TreeItemDataPresenter(ITreeItemData data)
            : base(data)
            {
            }
            #endregion Constructors
        }

        #endregion TreeItemDataPresenter

        #endregion Private Properties

        #region Blazor LifeCycle

        protected override void OnInitialized()
        {
            ViewModel = new InspectorViewModel(BusyPage, Channel, QuantumSpaceId);
        }

        protected override async Task OnParametersSetAsync()
        {
            // if first time, or data has changed from incoming parameters
            var changed = firstLoad;

            // Awaited first so Load runs only after the busy page's Initialized task completes.
            await BusyPage.Initialized;

            // Only the first parameter set triggers a load; later ones just await Initialized.
            if (changed)
            {
                // load data to and render with the VM
                await (ViewModel?.Load() ?? Task.CompletedTask);
            }

            firstLoad = false;
        }

        #endregion Blazor LifeCycle

        #region Blazor Buttons

        public async Task Reload()
        {
            // Started outside the try, so the finally's EndOperation pairs only with a started
            // operation.
            await BusyPage.StartOperation(null, "Refreshing...");
            try
            {
                await (ViewModel?.Load() ?? Task.CompletedTask);
            }
            catch (Exception ex)
            {
                // Load failures are shown to the user instead of being rethrown to the caller.
                await BusyPage.ShowOperationError(ex);
            }
            finally
            {
                await BusyPage.EndOperation();
            }
        }

        #endregion Blazor Buttons

        #region Private Fields
        bool firstLoad = true;
        #endregion Private Fields
    }
}
