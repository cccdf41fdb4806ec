/*
 * Serves the certificate, login audit, account, cloud-unlink and incident requests that arrive on
 * a user's channel connection. Every handler reports errors as a Response with IsSuccess false and
 * a Message instead of throwing. Adding or editing a certificate checks the request and may fetch
 * a PFX through the Let's Encrypt helper. It then loads the PKCS#12 bytes to copy their metadata
 * onto the Certificate row, saves the row through Registry.DB_Master, notifies linked
 * QuantumSpaceDomains and writes a timeline entry with a before/after changeset. The incident
 * handlers only forward to commonHelpers with this connection's user.
 */
#region using

using Microsoft.EntityFrameworkCore;

using Certes;

using System.Security.Cryptography.X509Certificates;

using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;

using CertGet = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Get;
using CertList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List;
using CertDelete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Delete;
using CertAddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.AddEdit;
using AuditUserLogins = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Audit.UserLogins;
using AccountInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Account.Info;
using UnlinkCloudAccount = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.UnlinkCloudAccount;
using IncidentsList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List;
using IncidentsHasIncident = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident;
using IncidentsDelete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete;
using IncidentsInReview = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.InReview;

#endregion

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class mainChannel : IDisposable {
	/// <summary>
	/// Admin-only. The checks run in this order: rights, name, id, name uniqueness, domains; the
	/// first one that fails returns its message. On edit the row is loaded together with its
	/// QuantumSpaceDomains, so those spaces can be notified after the save.
	/// </summary>
	private async Task<CertAddEdit.Response> handle_userManagement_Certificates_AddEdit(CertAddEdit.Request req, CancellationToken cancellationToken) {
		try {
			var db_master = Registry.DB_Master;
			var isEdit = req.IsEdit;
			if (!this.user.IsAdmin)
				return new CertAddEdit.Response { IsSuccess = false, Message = "Access denied." };
			if (string.IsNullOrWhiteSpace(req.Name))
				return new CertAddEdit.Response { IsSuccess = false, Message = "Invalid certificate name." };
			// An id that passes here but matches no row is rejected later, when the lookup below
			// returns null.
			if (isEdit && req.CertId < 0)
				return new CertAddEdit.Response { IsSuccess = false, Message = "Invalid certificate id." };
			// On edit the row being edited is left out of the check, so keeping the same name is
			// allowed; renaming to another certificate's name is not.
			if (isEdit && await Registry.DB_Master.ExecuteQueryAsync(db => db.Certificates.AnyAsync(c => c.Id != req.CertId && c.Name == req.Name)))
				return new CertAddEdit.Response { IsSuccess = false, Message = "A certificate with this name already exists." };
			if (!isEdit && await Registry.DB_Master.ExecuteQueryAsync(db => db.Certificates.AnyAsync(c => c.Name == req.Name)))
				return new CertAddEdit.Response { IsSuccess = false, Message = "A certificate with this name already exists." };
			// Example: "a.com, ,b.com," splits into "a.com", " ", "b.com"; after trimming and
			// dropping empty entries, a.com and b.com remain. Input made only of commas and spaces
			// gives an empty list and is rejected below.
			var domains = req.Domains.Split(",", StringSplitOptions.RemoveEmptyEntries).Trim().WhereNotNullOrEmpty().ToList();
			if (domains == null || domains.Count == 0)
				return new CertAddEdit.Response { IsSuccess = false, Message = "Invalid domains specified." };
			Certificate? cert;
			if (!isEdit)
				cert = new Certificate { Name = req.Name, AddedBy = this.user.Username };
			else
				cert = await Registry.DB_Master.ExecuteQueryAsync(db => db.Certificates.Include(c => c.QuantumSpaceDomains).FirstOrDefaultAsync(c => c.Id == req.CertId));
			if (cert == null)
				return new CertAddEdit.Response { IsSuccess = false, Message = "Could not find a certificate with this id." };
			// Captured before the PFX is reloaded and overwrites it. If the value differs
			// afterwards, the timeline entry is marked as a renewal. For a new certificate it
			// holds default.
			var oldCert_Expired = cert?.NotBefore ?? default;
			// JSON snapshot taken before any change, later paired with the updated entity in
			// WithChangeSet.
			var changeset_Before = cert?.ToJSON(removeNulls: false, removeEmpty: false, indent: true, ignoreDefault: false);
			if (req.IsLetsEncrypt) {
				if (string.IsNullOrWhiteSpace(req.LE_Email))
					return new CertAddEdit.Response { IsSuccess = false, Message = "Invalid email specified." };
				cert.IsLetsEncrypt = true;
				cert.LetsEncrypt_RegisteredEmail = req.LE_Email;
				// The key algorithm is stored on the row and also passed to the certificate
				// request below.
				cert.LetsEncrypt_KeyAlgorithm = KeyAlgorithm.ES256;
				cert.CertificateType = Welbelio.Glow.API.Internal.Lighthouse.CertificateTypes.X509;
				// A file supplied with the request is kept as it is, and no new certificate is
				// requested.
				if (req.FileData != null) {
					cert.FileData = req.FileData;
					cert.Password = req.Password;
				}
				else {
					// Both the random password and the fetched bytes are written back into req as
					// well, because the X509 block below reads req.FileData and req.Password.
					cert.Password = req.Password = Welbelio.MathTools.GenerateRandomAlphaNumericString(8, true, true);
					try {
						cert.FileData = req.FileData = await Helpers.getLetsEncryptCertificate(domains, req.LE_Email, cert.LetsEncrypt_KeyAlgorithm, cert.Password, cancellationToken);
					}
					catch (Exception e) {
						// The inner exception's message is preferred, since it usually names the
						// actual failure.
						return new CertAddEdit.Response { IsSuccess = false, Message = e.InnerException?.Message ?? e.Message };
					}
				}
			}

			// Only X509 is accepted; any other requested type ends here, even after a Let's
			// Encrypt fetch has already run.
			if (req.CertificateType == Welbelio.Glow.API.Internal.Lighthouse.CertificateTypes.X509) {
				cert.CertificateType = Welbelio.Glow.API.Internal.Lighthouse.CertificateTypes.X509;
				if (!isEdit && (req.FileData == null || req.FileData.Length == 0))
					return new CertAddEdit.Response { IsSuccess = false, Message = "Invalid certificate file data." };
				// On edit with no new file, the stored bytes and password are loaded again, so the
				// metadata is refreshed from the existing PFX.
				var fileData = (isEdit && req.FileData == null) ? cert.FileData : req.FileData;
				var fileDataPass = (isEdit && req.FileData == null) ? cert.Password : req.Password;
				if (fileData != null && fileData.Length > 0) {
					X509Certificate2 certificate;
					try {
						// A null password is passed as an empty string; a wrong password or bad
						// data ends up in the catch and returns its message.
						certificate = X509CertificateLoader.LoadPkcs12(fileData, fileDataPass ?? string.Empty);
					}
					catch (Exception e) {
						return new CertAddEdit.Response { IsSuccess = false, Message = e.InnerException?.Message ?? e.Message };
					}

					// The X509Certificate2 is disposed once its fields have been copied; the row
					// keeps only the raw bytes and strings.
					using (certificate) {
						if (!certificate.HasPrivateKey)
							return new CertAddEdit.Response { IsSuccess = false, Message = "Certificate has no private key." };
						cert.CertificateType = Welbelio.Glow.API.Internal.Lighthouse.CertificateTypes.X509;
						cert.FileData = fileData;
						cert.Password = fileDataPass;
						cert.Fingerprint = certificate.Thumbprint;
						cert.Description = certificate.FriendlyName;
						cert.SerialNumber = certificate.SerialNumber;
						// Stored as UTC so the renewal comparison and the listings do not depend
						// on the server's time zone.
						cert.NotBefore = certificate.NotBefore.ToUniversalTime();
						cert.NotAfter = certificate.NotAfter.ToUniversalTime();
						cert.IssuerName = certificate.IssuerName.Name;
						cert.SubjectName = certificate.SubjectName.Name;
						cert.SignatureAlgorithm = certificate.SignatureAlgorithm.FriendlyName;
					}
				}
			}
			else return new CertAddEdit.Response { IsSuccess = false, Message = "Unknown certificate type." };

			cert.Comment = req.Comment;
			cert.Domains = string.Join(", ", domains);
			// Incremented on every successful save, edits included, whether or not the file
			// changed.
			cert.DeploymentVersion++;
			cert.LastUpdate = DateTime.UtcNow;
			cert.ModifiedBy = this.user.Username;
			try {
				// The row is written before anything is notified, so broadcasts and the timeline
				// see the saved state.
				await db_master.InsertOrUpdateAsync(cert);
			}
			catch (Exception _e1) {
				return new CertAddEdit.Response { IsSuccess = false, Message = "Could not add certificate to db (" + _e1.Message + ")" };
			}
			// On edit the linked QuantumSpaceDomains come from the Include above. Broadcast
			// failures are ignored, so a saved certificate still reports success.
			if (cert.QuantumSpaceDomains != null && cert.QuantumSpaceDomains.Count > 0)
				try { await cert.QuantumSpaceDomains.AsyncConsumption(16, (q) => Helpers.broadcastQspaceDomainUpdates(q.QuantumSpaceId), true); } catch { }
			var msg = isEdit ? Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages.user_edited_certificate : Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages.user_added_certificate;
			// A changed NotBefore means a different certificate was loaded, so the entry is
			// recorded as a renewal rather than a plain edit.
			if (isEdit && oldCert_Expired != cert.NotBefore)
				msg = eMessages.certificate_renewed;
			await Helpers.SubmitTimelineEntry(null, user.Id, msg)
				.WithValue_User(nameof(user), user)
				.WithValue("cert", req.Name, new { cert.Domains, cert.IsLetsEncrypt, cert.Fingerprint, Expires = cert.NotAfter }.ToJSON(removeNulls: false, removeEmpty: true, indent: true, ignoreDefault: false))
				.WithChangeSet(changeset_Before, cert)
				.SubmitAsync(Registry.DB_Master);
			return new CertAddEdit.Response { IsSuccess = true };
		}
		catch (Exception e) {
			ConsoleEx.WriteLine($"*** ERROR : Unhandled exception occurred while adding certificate ({e.Message})");
			return new CertAddEdit.Response { IsSuccess = false, Message = $"Unhandled exception occurred ({e.Message})" };
		}
	}

	/// <summary>
	/// Admin-only. The certificate is found by name, not by id.
	/// </summary>
	private async Task<CertDelete.Response> handle_userManagement_Certificates_Delete(CertDelete.Request req, CancellationToken cancellationToken) {
		try {
			var db_master = Registry.DB_Master;
			if (!this.user.IsAdmin)
				return new CertDelete.Response { IsSuccess = false, Message = "Access denied." };
			if (string.IsNullOrWhiteSpace(req.Name))
				return new CertDelete.Response { IsSuccess = false, Message = "Invalid certificate name." };
			var cert = await db_master.ExecuteQueryAsync(db => db.Certificates.Include(c => c.QuantumSpaceDomains).FirstOrDefaultAsync(_k => _k.Name == req.Name));
			if (cert == null)
				return new CertDelete.Response { IsSuccess = false, Message = "Certificate not found." };
			// A certificate still linked to any QuantumSpaceDomains is kept; those links must be
			// removed first.
			if (cert.QuantumSpaceDomains.Count > 0)
				return new CertDelete.Response { IsSuccess = false, Message = "Cannot delete a certificate that is already in use." };
			try {
				await db_master.ExecuteQueryAsync(db => db.DeleteAsync(cert));
			}
			catch (Exception _e1) {
				return new CertDelete.Response { IsSuccess = false, Message = "Could not delete certificate from db (" + _e1.Message + ")" };
			}
			// The timeline values come from the entity held in memory, which is still readable
			// after the row has been deleted.
			await Helpers.SubmitTimelineEntry(null, user.Id, eMessages.user_deleted_certificate)
				.WithValue_User(nameof(user), user)
				.WithValue("cert", req.Name, new { cert.IsLetsEncrypt, cert.Fingerprint, Expires = cert.NotAfter }.ToJSON(removeNulls: false, removeEmpty: true, indent: true, ignoreDefault: false))
				.SubmitAsync(Registry.DB_Master);
			return new CertDelete.Response { IsSuccess = true };
		}
		catch (Exception e) {
			ConsoleEx.WriteLine($"*** ERROR : Unhandled exception occurred while removing certificate ({e.Message})");
			return new CertDelete.Response { IsSuccess = false, Message = $"Unhandled exception occurred ({e.Message})" };
		}
	}

	/// <summary>
	/// Returns every certificate as CertificateInfo. The projection leaves out FileData and
	/// Password, so no key material is sent.
	/// </summary>
	private async Task<CertList.Response> handle_userManagement_Certificates_List(CertList.Request req, CancellationToken cancellationToken) {
		try {
			var db_master = Registry.DB_Master;
			return new CertList.Response {
				IsSuccess = true,
				Certificates = await db_master.ExecuteQueryAsync(static async db => {
					return await db.Certificates.Select(cert => new CertList.Response.CertificateInfo {
						Id = cert.Id,
						Fingerprint = cert.Fingerprint,
						NotAfter = cert.NotAfter,
						Name = cert.Name,
						Domains = cert.Domains,
						CertificateType = cert.CertificateType,
						LastUpdate = cert.LastUpdate,
						LE_Email = cert.LetsEncrypt_RegisteredEmail,
						DeploymentVersion = cert.DeploymentVersion,
						Comment = cert.Comment,
						AddedBy = cert.AddedBy,
						ModifiedBy = cert.ModifiedBy,
						Description = cert.Description,
						SerialNumber = cert.SerialNumber,
						NotBefore = cert.NotBefore,
						IssuerName = cert.IssuerName,
						SubjectName = cert.SubjectName,
						SignatureAlgorithm = cert.SignatureAlgorithm
					}).ToListAsync();
				})
			};
		}
		catch (Exception e) {
			ConsoleEx.WriteLine($"*** ERROR : Unhandled exception occurred while removing certificate ({e.Message})");
			return new CertList.Response { IsSuccess = false, Message = $"Unhandled exception occurred ({e.Message})" };
		}
	}

	/// <summary>
	/// Admin-only. Unlike List, this returns the raw PFX bytes and their password for one id.
	/// </summary>
	private async Task<CertGet.Response> handle_userManagement_Certificates_Get(CertGet.Request req, CancellationToken cancellationToken) {
		try {
			// The context is disposed when the method returns, on every path including the early
			// exits.
			await using var db = Registry.DB_Master.GetDB();
			{
				if (!user.IsAdmin)
					return new CertGet.Response { IsSuccess = false, Message = "Access denied." };
				var cert = await db.Certificates.Where(cert => cert.Id == req.Id).FirstOrDefaultAsync();
				if (cert == null)
					return new CertGet.Response { IsSuccess = false, Message = "Certificate not found." };
				return new CertGet.Response { IsSuccess = true, Certificate = cert.FileData, Password = cert.Password };
			}
		}
		catch (Exception e) {
			ConsoleEx.WriteLine($"*** ERROR : Unhandled exception occurred while removing certificate ({e.Message})");
			return new CertGet.Response { IsSuccess = false, Message = $"Unhandled exception occurred ({e.Message})" };
		}
	}

	/// <summary>
	/// Without a UserId the caller's own logins are returned; asking for another user requires
	/// admin rights.
	/// </summary>
	private async Task<AuditUserLogins.Response> handle_userManagement_Audit_UserLogins(AuditUserLogins.Request req, CancellationToken cancellationToken) {
		try {
			var db_master = Registry.DB_Master;
			if (req.UserId.HasValue && !this.user.IsAdmin)
				return new AuditUserLogins.Response { IsSuccess = false, Message = "Access denied." };
			var userId = req.UserId ?? this.user.Id;
			var logins = await db_master.ExecuteQueryAsync(db => db.Audit_UserLogins.Where(l => l.UserId == userId).Select(k => new { k.Timestamp, k.IP, DeviceInfo = k.DeviceDescription, k.DeviceType, k.AuthMethod }).ToListAsync());
			// Index 0 is reserved as null, so logins without a device description map to 0, and
			// each distinct description gets the next index. Example: descriptions A, null, A, B
			// give the table [null, A, B] and ids 1, 0, 1, 2.
			var metadata_deviceInfo = new List<string>() { null };
			var deviceInfo_lookup = new Dictionary<string, int>();
			foreach (var item in logins) {
				if (item.DeviceInfo != null && !deviceInfo_lookup.ContainsKey(item.DeviceInfo)) {
					deviceInfo_lookup[item.DeviceInfo] = metadata_deviceInfo.Count;
					metadata_deviceInfo.Add(item.DeviceInfo);
				}
			}
			// Every non-null DeviceInfo was added to the lookup in the loop above, so the indexer
			// here always finds its key.
			return new AuditUserLogins.Response {
				IsSuccess = true,
				Metadata_DeviceInfo = metadata_deviceInfo,
				Logins = logins.Select(l => new AuditUserLogins.Response.LoginInfo() {
					Timestamp = l.Timestamp,
					IP = l.IP,
					DeviceInfoMetadataId = l.DeviceInfo != null ? deviceInfo_lookup[l.DeviceInfo] : 0,
					DeviceType = (DeviceTypes)l.DeviceType,
					AuthMethod = (AuthMethods)l.AuthMethod,
				}).ToList()
			};
		}
		catch (Exception e) {
			ConsoleEx.WriteLine($"*** ERROR : Unhandled exception occurred while removing certificate ({e.Message})");
			return new AuditUserLogins.Response { IsSuccess = false, Message = $"Unhandled exception occurred ({e.Message})" };
		}
	}

	/// <summary>
	/// Lists only the calling user's auth keys, with name, public key, fingerprint and comment.
	/// </summary>
	private async Task<AccountInfo.Response> handle_userManagement_Account_Info(AccountInfo.Request req, CancellationToken cancellationToken) {
		try {
			var userId = this.user.Id;
			return new AccountInfo.Response { IsSuccess = true, AuthKeys = (await Registry.DB_Master.ExecuteQueryAsync(db => db.UserAuthKeys.Where(k => k.UserId == userId).ToListAsync()).ConfigureAwait(false))?.Select(ak => new AccountInfo.Response.AuthKey() { KeyName = ak.Name, PublicKey = ak.PublicKey, Fingerprint = ak.Fingerprint, Comment = ak.Comment }).ToList() };
		}
		catch (Exception e) {
			ConsoleEx.WriteLine($"*** ERROR : Unhandled exception occurred while getting info for user({e.Message})");
			return new AccountInfo.Response { IsSuccess = false, Message = $"Unhandled exception occurred ({e.Message})" };
		}
	}

	/// <summary>
	/// Clears CloudUserId for the caller or, for an admin, for the named user. A missing user is
	/// thrown and comes back as an error message through the catch.
	/// </summary>
	private async Task<UnlinkCloudAccount.Response> handle_userManagement_UnlinkCloudAccount(UnlinkCloudAccount.Request req, CancellationToken cancellationToken) {
		try {
			await using var db = Registry.DB_Master.GetDB();
			if (req.UserId.HasValue && !this.user.IsAdmin)
				return new UnlinkCloudAccount.Response { IsSuccess = false, Message = "Access denied." };
			var targetUserId = req.UserId ?? this.user.Id;
			var usr = await db.Users.FirstOrDefaultAsync(u => u.Id == targetUserId);
			if (usr == null)
				throw new Exception("User not found");
			usr.CloudUserId = null;
			// The user entity is tracked by this context, so saving writes the cleared field.
			await db.SaveChangesAsync();
			return new UnlinkCloudAccount.Response { IsSuccess = true };
		}
		catch (Exception e) {
			ConsoleEx.WriteLine($"*** ERROR : Unhandled exception occurred while unlinking user({e.Message})");
			return new UnlinkCloudAccount.Response { IsSuccess = false, Message = $"Unhandled exception occurred ({e.Message})" };
		}
	}

	/// <summary>
	/// All four incident handlers pass this connection's user and null as the third argument, and
	/// leave access checks and results to commonHelpers.
	/// </summary>
	private Task<IncidentsList.Response> handle_Incidents_List(IncidentsList.Request req, CancellationToken cancellationToken)
		=> commonHelpers.Incidents_List(user, req.SystemIncidents, null, req, cancellationToken);
	private Task<IncidentsHasIncident.Response> handle_Incidents_HasIncident(IncidentsHasIncident.Request req, CancellationToken cancellationToken)
		=> commonHelpers.Incidents_HasIncident(user, req.SystemIncidents, null, req, cancellationToken);
	private Task<IncidentsDelete.Response> handle_Incidents_Delete(IncidentsDelete.Request req, CancellationToken cancellationToken)
		=> commonHelpers.Incidents_Delete(user, req.SystemIncidents, null, req, cancellationToken);
	private Task<IncidentsInReview.Response> handle_Incidents_InReview(IncidentsInReview.Request req, CancellationToken cancellationToken)
		=> commonHelpers.Incidents_InReview(user, req.SystemIncidents, null, req, cancellationToken);
}
