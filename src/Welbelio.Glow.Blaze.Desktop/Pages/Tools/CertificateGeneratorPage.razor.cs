/*
 * Collects a domain list, issuer, friendly name and password from a form and generates a
 * certificate from them. It then exports the certificate as a password-protected PFX to a file
 * chosen in a save dialog, and can optionally install it on this system. Both page methods run
 * between StartOperation and EndOperation and report exceptions through ShowOperationError. Their
 * early returns still pass through finally, so EndOperation always runs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.Tools.Certificates;
using Welbelio.Glow.Base.Tools.Certificates;
using Welbelio.Glow.Blaze.Components;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Pages.Tools
{
    [Layout(typeof(Base.GUI.Layouts.NoLayout))]
    [Route("/Tools/CertificateGenerator")]
    public partial class CertificateGeneratorPage : PageBase
    {
        /// <summary>
        /// Form state for the page. Domain and FriendlyName start prefilled, while Password and
        /// Issuer stay null until the user types something.
        /// </summary>
        private sealed class Model
        {
            public string? Password { get; set; }
            public string? Issuer{ get; set; }
            /// <summary>
            /// A comma-separated list. It reaches CertificateGenerator.Generate unsplit, and only
            /// the issuer fallback splits it.
            /// </summary>
            public string Domain { get; set; } = "localhost, localhost:16001";
            public string FriendlyName { get; set; } = "Welbelio Glow HTTPS development certificate";
        }
        /// <summary>
        /// Getter-only, so a single instance lives for the whole page and bound inputs edit it in
        /// place.
        /// </summary>
        private Model model { get; } = new Model();

        /// <summary>
        /// Other pages navigate here through this method. Its segments must match the Route
        /// attribute "/Tools/CertificateGenerator".
        /// </summary>
        public static string BuildURI()
        {
            return BlazorHelpers.BuildUri(["Tools", "CertificateGenerator"]);
        }
        [Inject]
        private ILogger<CertificateGeneratorPage> logger { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await StartOperation(null, "Loading...");
            try
            {
                PushBreadcrumb("Generate SSL");

                // This is reached only if PushBreadcrumb did not throw. On failure the page stays
                // unmarked and shows the error instead.
                MarkInitialized();
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex.Message);
            }
            finally
            {
                await EndOperation();
            }
        }

        private async Task btn_Generate_Click()
        {
            await StartOperation(null, "Generating new certificate ...");
            try
            {
                // The null-coalescing fallback turns a null result into an empty string, so the
                // check below rejects it without a null test.
                string domain = model.Domain.TrimOrNull() ?? string.Empty;
                // Commas become spaces and the other whitespace is kept. "localhost,
                // localhost:16001" gives "Welbelio Glow Blaze for localhost  localhost:16001",
                // with two spaces.
                string issuer = model.Issuer.TrimOrNull() ?? ("Welbelio Glow Blaze for " + string.Join(' ', domain.Split(new char[] { ',' })));
                string friendlyName = model.FriendlyName.TrimOrNull() ?? "Welbelio Glow HTTPS development certificate";
                // With no password given, the PFX is exported protected by an empty password.
                string password = model.Password.TrimOrNull() ?? string.Empty;
                
                // Both inputs are validated before any certificate is generated or any dialog is
                // shown.
                if(string.IsNullOrEmpty(domain))
                {
                    await ShowOperationError("Domain cannot be empty");
                    return;
                }
                if (string.IsNullOrEmpty(issuer))
                {
                    await ShowOperationError("Issuer cannot be empty");
                    return;
                }
                
                // The using block disposes the certificate after the export and the optional
                // install have finished with it.
                using (var cert = CertificateGenerator.Generate(domain, issuer, friendlyName))
                {
                    string filename = await PlatformServices.SaveFilePickerAsync(new FilePickerSaveOptions()
                    {
                        Title = "Export certificate...",
                        Filters = [
                            new()
                            {
                                Extensions = ["pfx"],
                                Name = "PFX Files (*.pfx)",
                            },
                            new()
                            {
                                Extensions = ["*"],
                                Name = "All Files",
                            }
                        ],
                        DefaultExtension = "pfx",
                        ShowOverwritePrompt = true,
                    });

                    // An empty or whitespace path is treated as the user cancelling the dialog.
                    if (string.IsNullOrWhiteSpace(filename))
                    {
                        await ShowOperationError("Certificate export canceled");
                        return;
                    }

                    // The comparison is ordinal and so case-sensitive: "cert.PFX" becomes
                    // "cert.PFX.pfx", while "cert.pfx" is left as is.
                    if (filename.EndsWith(".pfx", StringComparison.Ordinal) == false)
                    {
                        filename += ".pfx";
                    }

                    // An existing file is deleted first. If deletion fails, for example because
                    // the file is locked, the error is shown and nothing is written.
                    if (File.Exists(filename))
                    {
                        try
                        {
                            File.Delete(filename);
                        }
                        catch(Exception ex)
                        {
                            await ShowOperationError($"Could not overwrite file ({ex.Message})");
                            return;
                        }
                    }
                    
                    // The bytes exported with the chosen password are written in full to the
                    // resolved path.
                    await File.WriteAllBytesAsync(filename, cert.Export(X509ContentType.Pfx, password));
                    string msg = "Would you like to install the certificate on this system?";

                    // Installing is offered only after the file has been saved, and happens only
                    // if the user confirms.
                    if (await ShowOperationOkCancel(msg, OperationIcons.Question))
                    {
                        // Installation errors are shown to the user through the OnError callback
                        // rather than being thrown here.
                        await CertificateInstaller.InstallCertificate(cert, OnError: async (errmsg) =>
                        {
                            await ShowOperationError(errmsg);
                            return true;
                        });
                    }

                    // This success message is shown whether or not the user chose to install.
                    await ShowOperationSuccess("Certificate generated!");
                }
            }
            catch(Exception ex)
            {
                // This overload takes the exception object itself, unlike the message-only calls
                // above.
                await ShowOperationError(ex);
            }
            finally
            {
                await EndOperation();
            }
        }
    }
}
