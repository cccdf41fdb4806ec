/*
 * Lets a signed-in user add an auth key, either by pasting an SSH public key or by choosing one
 * listed by a running Pageant agent. On initialization the Pageant keys are loaded into
 * PageantKeys, and a failure there only leaves that list empty. The add handler chooses the key
 * source by activePanelIndex and passes the name, public key and comment to the view model's
 * AddKey. On success it navigates back. Both the load and the add are bracketed by StartOperation
 * and EndOperation.
 */
using Microsoft.AspNetCore.Authorization;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.AuthKeys;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.GUI;
using Welbelio.Cryptography;
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.Blaze.ViewModels;

namespace Welbelio.Glow.Blaze.Pages.Account.AuthKeys
{
    [Authorize]
    [Route("/Account/AuthKeys/Add")]
    public partial class AddAuthKeyPage : PageBase<AddAuthKeyViewModel>
    {
        #region Private Properties

        [Inject]
        private ILogger<AddAuthKeyPage> logger { get; set; }
        /// <summary>
        /// Panel 0 takes the pasted key text in sshKey; panel 1 takes the chosen Pageant entry.
        /// </summary>
        private int activePanelIndex { get; set; } = 0;
        private string? keyname { get; set; }
        private string? sshKey { get; set; }
        /// <summary>
        /// Read by the add handler only when activePanelIndex is 1.
        /// </summary>
        private AddAuthKeyPage.PageantKeyMV? selectedPageAntKey;

        public List<PageantKeyMV> PageantKeys { get; set; } = new();

        #endregion


        #region Public Static Methods

        /// <summary>
        /// Index uses this to navigate here, so the segments must match the Route attribute.
        /// </summary>
        public static string BuildURI()
            => BlazorHelpers.BuildUri("Account", "AuthKeys", "Add");

        #endregion


        #region Overrides

        protected override AddAuthKeyViewModel ConstructViewModel()
            => new AddAuthKeyViewModel(this, this.ConnectionManager);

        protected override async Task OnInitializedAsync()
        {
            // Paired with EndOperation in the finally block, so it runs on success, error and
            // early return.
            await StartOperation();
            try
            {
                PushBreadcrumb("Add");

#pragma warning disable CA1416 // Validate platform compatibility

                BusyStatusMsg = "Loading keys from Pageant ...";
                // A separate try block, so a failing Pageant listing leaves PageantKeys empty
                // instead of aborting the page.
                try
                {
                    var ppkeys = PageantClient.ListKeys();
                    // Tuple order as mapped here: Item1 is the comment, Item2 the public key,
                    // Item3 the fingerprint.
                    if (ppkeys != null)
                    {
                        foreach (var entry in ppkeys)
                        {
                            PageantKeys.Add(new()
                            {
                                PublicKey = entry.Item2,
                                Fingerprint = entry.Item3,
                                Comment = entry.Item1
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugEx.Assert(ex);
                }

#pragma warning restore

                // Reached even when the Pageant listing failed; only errors outside the inner try
                // skip it.
                MarkInitialized();
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex);
                // Any failure outside the inner try shows the error and leaves the page.
                await GoBack();
            }
            finally
            {
                await EndOperation();
            }
        }

        #endregion


        #region Events

        private async Task ctx_AddKey_Click()
        {
            await StartOperation("ADDING KEY");
            try
            {
                string? publicKey = null;
                string? comment = null;

                if (activePanelIndex == 0)
                {
                    if (string.IsNullOrWhiteSpace(sshKey))
                    {
                        await ShowOperationError("No key specified.");
                        // Returning inside try still runs the finally, so EndOperation is called.
                        return;
                    }

                    // The comment comes back through the out parameter; an empty or whitespace
                    // result counts as a parse failure.
                    publicKey = SshKey.DecodeSshPublicKey(sshKey, out comment);
                    if (string.IsNullOrWhiteSpace(publicKey))
                    {
                        await ShowOperationError("Could not parse ssh key.");
                        return;
                    }
                }
                else if (activePanelIndex == 1)
                {

#pragma warning disable CA1416 // Validate platform compatibility

                    var selPPkey = selectedPageAntKey;
                    if (selPPkey == null)
                    {
                        await ShowOperationError("No key selected");
                        return;
                    }

                    publicKey = selPPkey.PublicKey;
                    comment = selPPkey.Comment;

#pragma warning restore
                }

                var addkeyTask = ViewModel?.AddKey(keyname, publicKey, comment);
                // A null ViewModel makes the call null; this exception is caught below and shown
                // as an error.
                if (addkeyTask == null)
                    throw new Exception("Invalid ViewModel");

                await addkeyTask;

                await ShowOperationSuccess("Auth key added created successfully!");

                // Only reached after AddKey completes; on any error the page stays open.
                await GoBack();
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex);
            }
            finally
            {
                await EndOperation();
            }
        }

        public class PageantKeyMV
        {
            public string? PublicKey { get; set; }
            public string? Fingerprint { get; set; }
            public string? Comment { get; set; }
        }
        #endregion
    }
}
