/*
 * Backs the create-or-edit page for a quantum space. With no FromQuantumSpace in the query string
 * the page creates a new space; otherwise it edits that space. On start it builds a view model,
 * adds a breadcrumb and loads data inside a start/end operation pair. Add and delete clicks on
 * list rows and the wizard steps are passed to the view model, and a successful save on the final
 * step navigates back.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Components.Wizard;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.QuantumSpaces;
using static Welbelio.Glow.Base.Blaze.ViewModels.Pages.QuantumSpaces.CreateEditViewModel;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Authorization;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Blaze.Pages.QuantumSpaces
{
    [Authorize]
    [Route("/QuantumSpaces/CreateEdit")]
    public partial class CreateEditPage : PageBase<Base.Blaze.ViewModels.Pages.QuantumSpaces.CreateEditViewModel>
    {
        /// <summary>
        /// Puts both values in the query string, so the two SupplyParameterFromQuery properties
        /// below receive them when the page opens.
        /// </summary>
        public static string BuildURI(long? FromQuantumSpace, bool IsVirtual) =>
            BlazorHelpers.BuildUri(new object[] { "QuantumSpaces", "CreateEdit" }, ("FromQuantumSpace", FromQuantumSpace), ("IsVirtual", IsVirtual));

        [Inject]
        ILogger<CreateEditPage> logger { get; set; }

        [Parameter, SupplyParameterFromQuery] public long? FromQuantumSpace { get; set; }
        [Parameter, SupplyParameterFromQuery] public bool IsVirtual { get; set; }

        private bool IsNew => !FromQuantumSpace.HasValue;
        private bool IsEditing => !IsNew;

        /// <summary>
        /// The create flag passed here is the same test as IsNew. Owner is null when there is no
        /// connection info.
        /// </summary>
        protected override CreateEditViewModel ConstructViewModel()
            => new CreateEditViewModel(this, this.ConnectionManager, !FromQuantumSpace.HasValue, IsVirtual)
            {
                Owner = Registry.ConnectionInfo?.Username,
            };

        #region Lifecycle Hooks

        protected override async Task OnInitializedAsync()
        {
            await StartOperation(null);
            {
                try
                {
                    this.PushBreadcrumb((IsNew ? "New" : "Edit") + " Quantum Space");

                    await ViewModel.LoadAsync(FromQuantumSpace);
                    // Reached only when LoadAsync did not throw.
                    this.MarkInitialized();
                }
                catch (Exception e)
                {
                    await ShowOperationError(e);
                }
                finally
                {
                    // Runs in finally, so the operation ends whether loading succeeded or failed.
                    await EndOperation();
                }
            }

        }


        #endregion

        /// <summary>
        /// Always returns true, so leaving the setup step is never blocked.
        /// </summary>
        private async Task<bool> Wizard_Setup_OnExit(WizardStep prev, WizardStep cur, bool forward)
        {
            return true;
        }

        private async Task btn_Children_Add_Click() => ViewModel?.btn_Children_Add_Click();
        private async Task btn_Children_Delete_Click(ChildItem ctx) => ViewModel?.btn_Children_Delete_Click(ctx);

        private async Task btn_Domains_Add_Click() => ViewModel?.btn_Domains_Add_Click();
        private async Task btn_Domains_Delete_Click(DomainItem ctx) => ViewModel?.btn_Domains_Delete_Click(ctx);

        private async Task btn_ExtraCORS_Add_Click() => ViewModel?.btn_ExtraCORS_Add_Click();
        private async Task btn_ExtraCORS_Delete_Click(ExtraCORSItem ctx) => ViewModel?.btn_ExtraCORS_Delete_Click(ctx);

        private async Task<bool> btn_StepFinal_Click(WizardStep prev, WizardStep cur, bool forward)
        {
            logger.LogInformation("trying to save ({0})", forward);

            // Moving backward skips saving but still returns true, so the wizard can move back.
            if (forward)
            {
                logger.LogInformation($"saving");

                // With no view model the save counts as failed. The page goes back only when the
                // save returns true.
                if (await (ViewModel?.btn_StepFinal_Click() ?? Task.FromResult(false)))
                {
                    await GoBack();
                }
            }

            return true;
        }

    }
}
