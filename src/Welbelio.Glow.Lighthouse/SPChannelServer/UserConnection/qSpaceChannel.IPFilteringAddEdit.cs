/*
 * Creates or updates an IP filter in the current quantum space. It checks add or edit rights,
 * trims and validates the name, description and exclusion list, and keeps names unique per space
 * regardless of case. It then saves through a database context that is disposed on every path and
 * broadcasts domain updates for the space. Failures come back as a response with IsSuccess false
 * rather than as a thrown exception.
 */
#nullable enable
using System;
using System.Linq;
using System.Threading.Tasks;
using Welbelio.SPChannel.Channels;
using Welbelio.Glow.Base.Entities;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.ExpressionParser;

using Microsoft.EntityFrameworkCore.ChangeTracking;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	internal sealed partial class qSpaceChannel : CustomAsyncChannel
	{
		private async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.AddEdit.Response> handle_qSpace_Manage_IPFiltering_AddEdit(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.AddEdit.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// Demands add or edit rights, depending on whether an Id was sent.
				await CheckPermission(req.Id == null ? QuantumSpacePermissions.ManagementIPFilteringPermissions.Add : QuantumSpacePermissions.ManagementIPFilteringPermissions.Edit);
				var _qSpaceId = qSpaceId;
				bool reqIsUpdate = req.Id != null;
				string? reqKeyNameUpper;
				var db = Registry.DB_Master.GetDB();

				try
                {
					req.Name = req.Name?.TrimOrNull();
					req.Description = req.Description?.TrimOrNull();

					// verify request data (name)
					if (string.IsNullOrWhiteSpace(req.Name))
						throw new Exception("No name specified");

					// get or create the requested IP Filter
					IPFilter? ipf = null;

					if (!reqIsUpdate)
                    {
                        ipf = new()
                        {
                            CreatedByUserId = User.Id,
                            CreatedDate = DateTime.UtcNow,
                        };
					} else
                    {
						// The lookup also matches the current space, so an Id belonging to another
						// space is reported as "Not found".
						ipf = await db.IPFilters.FirstOrDefaultAsync(
	                        x => x.QuantumSpaceId == _qSpaceId && x.Id == req.Id
                        );
						if (ipf == null)
							throw new Exception("Not found");
                    }

					// verify request data (name)

					if (!req.Name!.IsCharacterSet(Extensions.AlphaNumeric_WithUnderscore))
						throw new Exception("Name contains invalid characters (only alphanumeric and '_' are allowed)");
					if (req.Name.Length > 512)
						throw new Exception($"Name too long (max:{512})");


					// verify exclusions
					if (req.ExcludeIPs != null && req.ExcludeIPs.Contains('*')) {
						throw new Exception("Exclusions cannot contain wildchar characters ('*')");
					}

					// check name availablility
					reqKeyNameUpper = req.Name.ToUpper();
					// A new filter is always checked; an update is checked only when the
					// upper-cased name changes, so renaming "abc" to "ABC" skips the query.
					if (!reqIsUpdate || (reqIsUpdate && reqKeyNameUpper != ipf.NameNormalized)) {
						var nameExists = await db.IPFilters.AnyAsync(x => x.QuantumSpaceId == _qSpaceId && x.NameNormalized == reqKeyNameUpper);
						if (nameExists)
							throw new Exception("Name already exists");
					}

					// update entity
					ipf.QuantumSpaceId = _qSpaceId;
					ipf.Name = req.Name;
					ipf.NameNormalized = reqKeyNameUpper;
					ipf.Description = req.Description?.Clamp(1024, "...");
					ipf.IsEnabled = req.IsEnabled;
					ipf.DenyList = req.DenyIPs;
					ipf.ExcludeList = req.ExcludeIPs;

					ipf.EditedByUserId = User.Id;
					ipf.EditDate = DateTime.UtcNow;

					// Only the new entity needs adding; an edited one was loaded by this context,
					// so the save below picks up its changes.
					if (!reqIsUpdate)
						await db.IPFilters.AddAsync(ipf);

					await db.SaveChangesAsync();

					// broadcast changes
					try
					{
						// The record is already saved, so a broadcast failure is only logged and
						// the request still succeeds.
						await Helpers.broadcastQspaceDomainUpdates(_qSpaceId);
					}
					catch (Exception ex)
					{
						DebugEx.Assert(ex, "Failed to broadcast domain updates", false);
					}

					return new()
					{
						IsSuccess = true,
						Id = ipf.Id
					};


				}
				finally
                {
					// This runs on the validation throws too, so the context is released before
					// the outer catch builds the error response.
					if (db != null) {
						await db.DisposeAsync();
					}
				}
			}
			catch (Exception ex)
			{
				// Permission denials are expected outcomes and are flagged in the response instead
				// of being logged.
				if (ex is not PermissionDeniedException)
					DebugEx.Assert(ex, "Unhandled exception", false);

				return new()
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message
				};
			}
		}

    }
}
