/*
 * Serves three channel requests: deleting an entity group, reporting server status with counts of
 * active incidents, and reading details from a PKCS#12 certificate. The delete handler checks
 * admin rights and the name first. It then loads the group with its entities and quantum spaces
 * and deletes it. If any were attached, it broadcasts their IDs, and it always writes a timeline
 * entry. Each handler catches its exceptions and returns IsSuccess false with a message instead of
 * throwing. The certificate handler is static and uses no connection state.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;

using Helpers = Welbelio.Glow.Lighthouse.Helpers;
using Others = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others;
using EntityGroups = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups;
using LighthouseInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.LighthouseInfo;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	internal sealed partial class mainChannel : IDisposable
	{ 
		async Task<EntityGroups.Delete.Response> handle_EntityGroups_Delete(EntityGroups.Delete.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// Trimming and lowercasing let " Sales " match a stored NameLower of "sales"; a
				// null name stays null.
				string? reqName = req.Name?.Trim()?.ToLowerInvariant();

				// The admin check runs first, so a non-admin is refused even when the name is also
				// invalid.
				if (!user.IsAdmin) return new() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };
				if (reqName == null) return new() { IsSuccess = false, Message = "Invalid group name" };
				// The comparison happens after trimming, so " * " is also refused.
				if (reqName == "*") return new() { IsSuccess = false, Message = "Cannot delete default group!" };


				await using (var DB = Registry.DB_Master.GetDB())
				{
					var group = await DB.EntityGroups
									.Where(g => g.NameLower == reqName)
									.Include(g => g.Entities)
									.Include(g => g.QuantumSpaces)
									.FirstOrDefaultAsync();

					if (group == null) { 
						return new() { 
							IsSuccess = false, 
							Message = "Could not find entity group" 
						};
					}

					// The ID sets are taken before the group is deleted, and both the announcement
					// and the timeline entry use them.
					var affectedEntitiesId = group.Entities?.Select(e => e.Id)?.ToHashSet();
					var removedQsId = group.QuantumSpaces?.Select(e => e.Id)?.ToHashSet(); 


					await DB.DeleteAsync(group);
					await DB.SaveChangesAsync();

					// The announcement goes out only when the group had at least one entity or
					// quantum space.
					if (affectedEntitiesId!.Count > 0 || removedQsId!.Count > 0)
					{
						await Registry.SystemFiberMQ
							.SendMessage(Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
									Registry.SystemFiberMQ.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken),
									new EntityGroupUpdateAnnouncement()
									{
										RemovedQuantumSpaces = removedQsId,
										QuantumSpacesAdded = false,
										AffectedEntities = affectedEntitiesId
									}
							 );

						// The handler waits half a second after the broadcast and then writes the
						// timeline entry.
						await Task.Delay(500);
					}

					// The entry records the acting user and a JSON snapshot of the group's Id,
					// Name and Description. Its action context holds the two ID sets as arrays.
					await Helpers.SubmitTimelineEntry(
										null,
										user.Id,
										eMessages.user_deleted_entitygroup)
									.WithValue_User("user", user)
									.WithValue("entityGroup", group.Name,
															  (new { group.Id, group.Name, group.Description }).ToJSON())
									.WithActionContext(
										new
										{
											AffectedEntities = affectedEntitiesId?.ToArrayOrNull(),
											RemovedQuantumSpaces = removedQsId?.ToArrayOrNull()
										}
									)
									.SubmitAsync(Registry.DB_Master);
				}

				return new()
				{
					IsSuccess = true,
				};
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex, "Unhandled exception");
				return new() { IsSuccess = false, Message = ex.Message };
			}
		}

		async Task<LighthouseInfo.Response> handle_LighthouseInfo(LighthouseInfo.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await using (var DB = Registry.DB_Master.GetDB())
				{
					var userId = user.Id;

					var res = new LighthouseInfo.Response()
					{
						IsSuccess = true,
						Version = Registry.VersionStr,
						Flags = Registry.IsRunningInReactor ? LighthouseInfo.Response.eFlags.IsRunningInReactor : default
					};

					// Non-admins get 0 without a query being run; admins get the count of active
					// incidents tied to no quantum space and no user.
					res.AdminIncidents = user.IsAdmin ? await DB.Incidents.Where(i => i.QuantumSpaceId == null && i.UserId == null && i.State == Welbelio.Glow.API.Internal.IncidentStates.Active).CountAsync() : 0;
					// This counts active incidents for this user that belong to no quantum space.
					res.UserIncidents = await DB.Incidents.Where(i => i.QuantumSpaceId == null && i.UserId == userId && i.State == Welbelio.Glow.API.Internal.IncidentStates.Active).CountAsync();

					return res;
				}
			}
			catch (Exception ex)
			{
				// The inner exception's message is preferred when there is one.
				return new() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
			}
		}

		static async Task<Others.GetCertificateDetails.Response> handle_Others_GetCertificateDetails(Others.GetCertificateDetails.Request req, CancellationToken cancellationToken)
		{
			try
			{
				X509Certificate2 cert;

				try
				{
					// A missing password is passed as an empty string. Any load failure is
					// reported with PasswordProtected set to true, whatever the actual cause.
					cert = X509CertificateLoader.LoadPkcs12(req.CertificateData, req.Password ?? string.Empty, X509KeyStorageFlags.DefaultKeySet);
				}
				catch (Exception ex)
				{
					return new() { IsSuccess = false, Message = ex.Message, PasswordProtected = true };
				}

				// The certificate is disposed once its fields have been copied into the response.
				using (cert)
				{
					var details = new Others.GetCertificateDetails.Response
					{
						IsSuccess = true,
						HasPrivateKey = cert.HasPrivateKey,
						Thumbprint = cert.Thumbprint,
						SerialNumber = cert.SerialNumber,
						FriendlyName = cert.FriendlyName,
						Issuer = cert.Issuer,
						SubjectName = cert.SubjectName.Name,
						NotBefore = cert.NotBefore,
						NotAfter = cert.NotAfter,
					};

					if (cert.Extensions != null)
					{
						foreach (var ext in cert.Extensions)
						{
							if (ext == null)
								continue;

							var data = new System.Security.Cryptography.AsnEncodedData(ext.Oid!, ext.RawData);

							if (data.Oid!.Value == "2.5.29.17")
							{
								// For "DNS Name=a.com\r\nDNS Name=b.com", the split gives "",
								// "a.com\r\n" and "b.com". Each piece is trimmed and cut at the
								// first space or line break, giving "", "a.com" and "b.com". The
								// text before the first marker stays as the first item.
								details.Domains = data.Format(true)
													  ?.Split("DNS Name=")
													  ?.Select(s => s.Trim().Split(' ', '\r', '\n')[0])
													  ?.WhereNotNull()
													  ?.ToList();
							}
						}
					}

					return details;
				}
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex, "Unhandled exception in handle_Others_GetCertificateDetails");
				return new() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
			}
		}
	}
}
