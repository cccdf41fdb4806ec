/*
 * A view model for a page that adds or edits a certificate. The certificate is either uploaded as
 * a PFX file or requested from Let's Encrypt, and the request goes over the channel. When editing,
 * the constructor marks the form as already holding a valid certificate. Load then fills the
 * fields from the server's certificate list. SelectPfxFile reads a chosen certificate into the
 * same display fields and proposes a name, comment and domain list. btn_Save_Click checks the
 * fields, builds one AddEdit request for the chosen provider and shows the outcome through the
 * busy-page operations of the base class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Certes;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetAcmeTOS;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.AddEdit;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List;
using CertificateInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Response.CertificateInfo;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Certificates
{
    
    /// <summary>
    /// Page state is held in settable properties that the page binds to. Editing state is fixed at
    /// construction, so one instance serves either one new certificate or one existing one.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class AddEditCertificateViewModel : ViewModelBase
    {

        /// <summary>
        /// Sentinel placed in LoadedPFX_FilePath when editing, so the form shows a certificate as
        /// present while IsLoadedNow stays false until a real file is picked.
        /// </summary>
        public const string defaults = "[Previous Value]";

        public bool                                               IsNew {get; init;} = false;
        /// <summary>
        /// Set only by Load, to the matching entry from the server list; stays null for new
        /// certificates.
        /// </summary>
        public CertificateInfo?                                   editing_cer {get; private set;} = null;
        /// <summary>
        /// Falls back to -1 when no id is given; this value is sent as CertId even for new
        /// certificates.
        /// </summary>
        public readonly long                                      editing_CertId = -1;
               /// <summary>
               /// Defaults to X509 and is replaced by the stored type in Load. Save sends it back
               /// unchanged.
               /// </summary>
               public  CertificateTypes                           editing_CertificateType = CertificateTypes.X509;

        public string? CertName {get; set;} = null;
        public string? CertComment {get; set;} = null;
        public string? CertDomains {get; set;} = null;
        public string? LE_Email {get; set;} = null;
        
        /// <summary>
        /// Raw PFX bytes as supplied by SelectPfxFile. They are sent to the server as-is, together
        /// with CertificatePass.
        /// </summary>
        public byte[]? CertificateBlob {get; set;} = null;
        public string? CertificatePass {get; set;} = null;

        public bool    LoadedPFX_IsValid {get; set;} = false;
        public string? LoadedPFX_FilePath {get; set;} = null;
        /// <summary>
        /// True only after SelectPfxFile has stored a real path, never for null or the defaults
        /// sentinel.
        /// </summary>
        public bool    IsLoadedNow => this.LoadedPFX_FilePath != null && this.LoadedPFX_FilePath != defaults;

        public string? LoadedPFX_Fingerprint {get; set;} = null;
        public string? LoadedPFX_Serial {get; set;} = null;
        public string? LoadedPFX_Description {get; set;} = null;
        public string? LoadedPFX_IssuerName {get; set;} = null;
        public string? LoadedPFX_SubjectName {get; set;} = null;
        public string? LoadedPFX_NotBefore {get; set;} = null;
        public string? LoadedPFX_Expiration {get; set;} = null;


        /// <summary>
        /// For an existing certificate the form starts as valid with the sentinel path, so saving
        /// without picking a new file is allowed.
        /// </summary>
        public AddEditCertificateViewModel(IBusyPage BusyPage, IChannel Channel, bool isNew, long? EditingCertId) : base(BusyPage, Channel) 
        {
            this.IsNew          = isNew;
            this.editing_CertId = EditingCertId ?? -1;
            if (!IsNew) 
            {
                this.LoadedPFX_IsValid  = true;
                this.LoadedPFX_FilePath = defaults;
            }
        }




        /// <summary>
        /// Does nothing for new certificates. When editing, it fetches the full certificate list
        /// and picks the entry whose Id equals editing_CertId, then copies its fields into the
        /// form.
        /// </summary>
        public async Task Load()
        {
            if (!IsNew) 
            {
                Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Request      list_request  = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Request();
                Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Response     list_response = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Response>(list_request);
                // A null or unsuccessful response throws, and the server message, if any, is added
                // on a new line.
                if (list_response == null || !list_response.IsSuccess)  throw new Exception("Could not get certificates" + Environment.NewLine + list_response?.Message?.WrapWithParenthesis());

                // A null Certificates list also yields null here, so both a missing list and an
                // unknown id end in the exception below.
                var cer = list_response.Certificates?.FirstOrDefault(c => c.Id == this.editing_CertId, null);
                if (cer == null) throw new Exception("Certificates not found!");

                this.editing_cer                   = cer;
                this.CertName                      = cer.Name;
                this.CertDomains                   = cer.Domains;
                this.CertComment                   = cer.Comment;
                this.editing_CertificateType       = cer.CertificateType;
                this.LE_Email                      = cer.LE_Email;
                this.LoadedPFX_Description          = cer.Description;
                this.LoadedPFX_Fingerprint          = cer.Fingerprint;
                this.LoadedPFX_IssuerName           = cer.IssuerName;
                this.LoadedPFX_SubjectName          = cer.SubjectName;
                this.LoadedPFX_Serial               = cer.SerialNumber;
                // Dates show as the short date, two spaces, then the short time, in the current
                // culture; SelectPfxFile uses the same layout.
                this.LoadedPFX_NotBefore            = cer.NotBefore.ToShortDateString() + "  " + cer.NotBefore.ToShortTimeString();
                this.LoadedPFX_Expiration           = cer.NotAfter.ToShortDateString () + "  " + cer.NotAfter.ToShortTimeString();
                // A stored certificate with a Let's Encrypt email is marked as not loaded-valid,
                // even though the constructor set it valid.
                if (!string.IsNullOrWhiteSpace(cer.LE_Email)) this.LoadedPFX_IsValid = false;
            }
        }

            
        /// <summary>
        /// selectedProvider 0 means PFX upload, 1 means Let's Encrypt, and any other value fails.
        /// Returns true only when the server confirms the add or edit. Every failure, validation
        /// ones included, is shown as an error and returns false.
        /// </summary>
        public async Task<bool> btn_Save_Click(int selectedProvider, Action<string> LaunchUri)
        {
            // Paired with EndOperation in the finally block, so the busy state is cleared on
            // success, on error and on early return.
            await StartOperation(IsNew ? "ADDING CERTIFICATE" : "SAVING CERTIFICATE");

            try
            {
                if (string.IsNullOrWhiteSpace(CertName))    throw new Exception("Invalid Key name");
                if (string.IsNullOrWhiteSpace(CertDomains)) throw new Exception("No domains specified'");

                Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.AddEdit.Request request = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.AddEdit.Request()
                {
                    IsEdit          = !this.IsNew,
                    CertId          = this.editing_CertId,
                    Name            = this.CertName,
                    Comment         = this.CertComment,
                    Domains         = this.CertDomains,
                    CertificateType = this.editing_CertificateType,
                };

                if (selectedProvider == 0) // pfx provider
                {
                    // A new certificate needs a file. On edit, a missing blob leaves FileData and
                    // Password unset, so only the name, comment and domains are sent.
                    if (IsNew && CertificateBlob == null) throw new Exception("No PFX loaded");
                    if (CertificateBlob != null) 
                    {
                        request.FileData = CertificateBlob;
                        request.Password = CertificatePass;
                    }
                }
                else if (selectedProvider == 1) // letsencrypt provider
                {
                    if (string.IsNullOrWhiteSpace(LE_Email))   throw new Exception("No email address specified for registering to letsencrypt.org");

                    this.BusyStatusMsg = "Preparing Let's Encrypt terms of services agreement";
                    string? tos_uri = null;
                    bool tos_failed = false;
                    // The terms URI is first read directly from the Let's Encrypt v2 directory
                    // through Certes. Any exception there is swallowed and only sets tos_failed.
                    try
                    {
                        Certes.IAcmeContext acme = new Certes.AcmeContext(Certes.Acme.WellKnownServers.LetsEncryptV2);
                        tos_uri = (await acme.TermsOfService())?.ToStringInvariant();
                    }
                    catch 
                    {
                        tos_failed = true;
                    }

                    // Fallback: asks the server for the same URI through the channel. A failure
                    // there ends the save with an error.
                    if (tos_failed) // FAILED TO GET ACME LETSENCRYPT TOS, TRY USING GLOW REQUEST
                    {
                        var tos_response = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetAcmeTOS.Response>(new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetAcmeTOS.Request());
                        if (tos_response == null || !tos_response.IsSuccess) throw new Exception("Could not get Term Of Service uri");
                        tos_uri = tos_response.TOS_Uri;
                    }
                    
                    // Also catches a direct lookup that returned no URI without throwing.
                    if (string.IsNullOrWhiteSpace(tos_uri)) throw new Exception("Could not get Term Of Service uri");

                    this.BusyStatusMsg = "Preparing Let's Encrypt terms of services agreement" + Environment.NewLine + Environment.NewLine + "Opening URL ...";
                    // The short pauses let the status text appear before the browser opens and
                    // give it time to show before the question dialog.
                    await Task.Delay(500);
                    LaunchUri(tos_uri);
                    await Task.Delay(1500);


                    string q = "To proceeding, you must agree with Let's Encrypt terms of services."
                             + Environment.NewLine + Environment.NewLine +
                             "Do you accept the terms of services?";

                    // Declining returns false with no error shown. The finally block still ends
                    // the operation.
                    bool accepted_tos = await ShowOperationOkCancel (q, Welbelio.OperationIcons.Question, "No", "Yes");

                    if (!accepted_tos)
                    {
                        return false;
                    }

                    this.BusyStatusMsg     = "Registering domains to letsencrypt.org ...";
                    this.BusyOperationIcon = Welbelio.OperationIcons.Information;

                    request.IsLetsEncrypt  = true;
                    request.LE_Email       = this.LE_Email;
                    // A loaded PFX is sent along with a Let's Encrypt request if present, but it
                    // is not required.
                    if (CertificateBlob != null) 
                    {
                        request.FileData = CertificateBlob;
                        request.Password = CertificatePass;
                    }
                }
                else throw new Exception("Could not get certificate");

                // Let's Encrypt requests get 120 seconds because the server does the registration
                // inside this call; PFX requests get 20 seconds.
                Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.AddEdit.Response     response = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.AddEdit.Response>(request, Timeout: request.IsLetsEncrypt ? Welbelio.TimespanEx.FromSeconds(120) : Welbelio.TimespanEx.FromSeconds(20));
                if (response == null || !response.IsSuccess)  throw new Exception("Could not add certificate" + Environment.NewLine + response?.Message?.WrapWithParenthesis());

                await ShowOperationSuccess("Certificate has been added successfully!");
                return true;
            }
            catch (Exception _ex)
            {
                await ShowOperationError(_ex.Message);
                return false;
            }
            finally
            {
                await EndOperation();
            }
        }




        /// <summary>
        /// Throws for a null certificate or one without a private key, leaving the earlier state
        /// partly unchanged. Otherwise it fills the display fields, stores the raw bytes and
        /// password, and marks the file as valid.
        /// </summary>
        public async Task SelectPfxFile (string filePath, X509Certificate2? newCert, byte[]? keyData, string password)
        {
            if (newCert == null) throw new Exception("Null certificate!");
            // The certificate object is disposed when the block ends. Only its copied strings and
            // the separate keyData bytes are kept.
            using (newCert) // dispose returned cert while keeping byte content (for local operations)
            {
                bool got_certificate_domains_from_extensions = false;

                if (!newCert.HasPrivateKey) throw new Exception("Certificate has no private key.");

                this.LoadedPFX_Fingerprint         = newCert.Thumbprint;
                this.LoadedPFX_Serial              = newCert.SerialNumber;
                this.LoadedPFX_Description         = newCert.FriendlyName;
                this.LoadedPFX_IssuerName          = newCert.Issuer;
                this.LoadedPFX_SubjectName         = newCert.SubjectName.Name;
                this.LoadedPFX_NotBefore           = newCert.NotBefore.ToShortDateString() + "  " + newCert.NotBefore.ToShortTimeString();
                this.LoadedPFX_Expiration          = newCert.NotAfter .ToShortDateString() + "  " + newCert.NotAfter .ToShortTimeString();

                if (newCert.Extensions != null)
                {
                    foreach (X509Extension? ext in newCert.Extensions)
                    {
                        if (ext != null)
                        {
                            AsnEncodedData asnData = new AsnEncodedData(ext.Oid, ext.RawData);
                            // Only the extension with this OID is parsed for DNS entries; all
                            // others are skipped.
                            if (asnData.Oid.Value == "2.5.29.17")
                            {
                                // Splitting on both label styles handles either formatting. For
                                // example "DNS Name=a.com\r\nDNS Name=b.com" splits into "",
                                // "a.com\r\n" and "b.com\r\n". Trimming gives "", "a.com" and
                                // "b.com", and nulls are then removed by WhereNotNull.
                                var sans = asnData.Format(true)?.Split(new[] { "DNS Name=", "DNS:" }, StringSplitOptions.None)?.Select (e => 
                                {
                                    if (e == null) return null;
                                    e = e.Trim('\r','\n', ',', ' ');
                                    return e?.TrimOrNull();
                                })?.WhereNotNull()?.ToList();
                                if (sans != null && sans.Count > 0) 
                                {
                                    // Overwrites any domains typed earlier, for example "a.com,
                                    // b.com".
                                    this.CertDomains = string.Join(", ", sans);
                                    got_certificate_domains_from_extensions = true;
                                }
                            }
                        }
                    }
                }

                this.CertificateBlob               = keyData;
                this.CertificatePass               = password;
                this.LoadedPFX_FilePath            = filePath;
                this.LoadedPFX_IsValid             = true;

                // For example "C:\certs\site.pfx" gives the name "site".
                this.CertName                      = Path.GetFileNameWithoutExtension(filePath);
                this.CertComment                   = newCert.FriendlyName?.Replace("CN=", "");
                
                // The subject name is used only when the extension gave no DNS entries, so
                // extension entries take precedence.
                if (!got_certificate_domains_from_extensions) 
                {
                    this.CertDomains = this.LoadedPFX_SubjectName?.RemoveStart("CN=")?.LeftOf(",");
                }
            }
        }




        /// <summary>
        /// Uses the same Id test as the lookup in Load.
        /// </summary>
        bool IsEditedCertificate (CertificateInfo c)
        {
            return c.Id == this.editing_CertId;
        }
    }
}
