/*
 * Backs an admin certificates page by loading, deleting and exporting certificates through system
 * requests on the base class's Channel. UpdateCertificates refills the shared Certificates list,
 * and deletion calls it again so the list matches the server afterwards. Both user actions open
 * with StartOperation and close with EndOperation in a finally block, so every early return and
 * exception still ends the operation. Errors reach the user through ShowOperationError rather than
 * as exceptions, except inside UpdateCertificates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Welbelio;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Certificates
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed to StartOperation by both user actions.
        /// </summary>
        const string msgBoxTitle = "CERTIFICATES";

        public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel) { }

        /// <summary>
        /// Emptied and refilled in place by UpdateCertificates, not replaced.
        /// </summary>
        public List<CertificateMV> Certificates { get; set; } = [];

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class CertificateMV
        {
            public Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Response.CertificateInfo Model { get; set; }
        }

        /// <summary>
        /// Throws on failure instead of showing a message, so the caller decides how to report it.
        /// </summary>
        public async Task UpdateCertificates()
        {
            var request = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Request();
            var response = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Response>(request);

            // Checked before Clear, so a failed request leaves the previous list intact.
            if (response == null || !response.IsSuccess)
                throw new Exception($"Could not get certificates{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");

            Certificates.Clear();

            // A successful response with a null list leaves Certificates empty.
            if (response.Certificates != null)
                foreach (var cert in response.Certificates)
                    Certificates.Add(new CertificateMV
                    {
                        Model = cert,
                    });
        }

        /// <summary>
        /// Asks for confirmation, then deletes by name and reloads the list; any exception,
        /// including one from UpdateCertificates, is shown as an error.
        /// </summary>
        public async Task btn_Delete_Certificate_Click(CertificateMV? ctx)
        {
            try
            {
                await StartOperation(msgBoxTitle);

                if (ctx == null)
                {
                    await ShowOperationError("No context found!");
                    return;
                }

                string msg = $"Are you sure you want to delete certificate '{ctx.Model.Name}'?{Environment.NewLine}(Fingerprint : {ctx.Model.Fingerprint})";
                // A false result means the user cancelled; the return still passes through
                // finally, so EndOperation runs.
                bool res = await ShowOperationOkCancel(msg, OperationIcons.Question, CancelButton: "Cancel", OKButton: "Delete!");
                if (!res) return;

                BusyOperationIcon = OperationIcons.Loading;
                
                // Deletion is keyed by Name, while DownloadCertificate asks by Id.
                var request = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Delete.Request
                {
                    Name = ctx.Model.Name,
                };
                var response = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Delete.Response>(request);

                if (response == null || !response.IsSuccess)
                {
                    await ShowOperationError($"Could not delete certificate{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");
                    return;
                }

                // If this reload throws, the catch shows its message and the success message is
                // skipped.
                await UpdateCertificates();
                await ShowOperationSuccess("Certificate deleted successfully!");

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
        /// On any failure the result is default, that is a null Password and a null Cert, so
        /// callers should check Cert before using it.
        /// </summary>
        public async Task<(string Password, byte[] Cert)> DownloadCertificate(CertificateMV? ctx)
        {
            try
            {
                await StartOperation(msgBoxTitle);

                if (ctx == null)
                {
                    await ShowOperationError("No context found!");
                    return default;
                }

                BusyOperationIcon = OperationIcons.Loading;

                var request = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Get.Request
                {
                    Id = ctx.Model.Id,
                };
                var response = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Get.Response>(request);

                if (response == null || !response.IsSuccess)
                {
                    await ShowOperationError($"Could not export certificate{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");
                    return default;
                }

                // An empty byte array counts as failure, the same as a missing one.
                if (response.Certificate == null || response.Certificate.Length == 0)
                {
                    await ShowOperationError("Empty certificates received!");
                    return default;
                }

                return (response.Password, response.Certificate);
            }
            catch (Exception ex)
            {
                // No message is shown here; control falls through to the default return after
                // EndOperation.
                DebugEx.Assert(ex, "Unhandled exception");
            }
            finally
            {
                await EndOperation();
            }
            return default;
        }
    }
}
