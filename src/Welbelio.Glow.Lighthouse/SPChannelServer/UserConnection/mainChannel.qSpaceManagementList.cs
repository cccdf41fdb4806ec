/*
 * Builds the quantum-space list sent back to a connected user over the channel, along with counts
 * of active incidents. One database query turns every space row into an info object. The
 * ownership, access and deploy-permission flags are worked out against the current user inside
 * that query. Two incident counts run on their own contexts while it runs. Afterwards, each space
 * also present in the in-memory registry gets a health value from its latest metrics. Any
 * exception becomes a failed response.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using Welbelio.SPChannel;
using Microsoft.EntityFrameworkCore;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    using IncidentStates = Welbelio.Glow.API.Internal.IncidentStates;
   internal sealed partial class mainChannel : IDisposable
   {
       public async Task<qSpaceManagement.List.Response> handle_qSpaceManagement_List(qSpaceManagement.List.Request message)
      {
         try
         {
            List<qSpaceManagement.GetInfo.qSpaceInfo> data;

            // Three separate contexts are needed because both incident counts are started without
            // being awaited and run alongside the main query, and one EF Core context cannot run
            // overlapping operations.
            await using var ctx = Registry.DB_Master.GetDB();
            await using var adminIncidentsCtx = Registry.DB_Master.GetDB();
            await using var userIncidentsCtx = Registry.DB_Master.GetDB();
            // Copies the user id and admin flag into plain values, so the query expressions below
            // read these captured values rather than the user object.
            var userMinimal = new { userId = user.Id, isAdmin = user.IsAdmin };
            var DefaultQuantumSpace = await Registry.DefaultQuantumSpace.ConfigureAwait(false);
            // Non-admins get an already finished zero. Admins count active incidents that belong
            // to neither a space nor a user. Neither count task is awaited until the response is
            // built.
            var AdminIncidents = !user.IsAdmin ? Task.FromResult(0) : adminIncidentsCtx.Incidents.Where(i => i.QuantumSpaceId == null && i.UserId == null && (int)i.State == (int)IncidentStates.Active).CountAsync();
            // Counts active incidents that belong to no space but to this user.
            var UserIncidents = userIncidentsCtx.Incidents.Where(i => i.QuantumSpaceId == null && i.UserId == userMinimal.userId && (int)i.State == (int)IncidentStates.Active).CountAsync();
            // Rows are ordered by Id. A missing owner id becomes 0, and a missing certificate id
            // becomes -1. HasFlag is true only when every bit of the mask is set in the role's
            // hologram permissions. The Max over nullable incident types yields null when a space
            // has no active incidents.
            data = await ctx.QuantumSpaces.OrderBy(k => k.Id).Select(r => new qSpaceManagement.GetInfo.qSpaceInfo
            {
               Id = r.Id,
               Name = r.NameProper,
               Description = r.Description,
               IsOwner = r.OwnerId == userMinimal.userId,
               HasAccess = userMinimal.isAdmin || r.OwnerId == userMinimal.userId || r.Users.Any(u => u.UserId == userMinimal.userId),
               OwnerId = r.OwnerId ?? 0,
               OwnerUsername = r.Owner.Username,
               IsEnabled = r.IsEnabled,
               IsVirtual = r.IsVirtual,
               IsInMaintenance = r.IsInMaintenance,
               IsInInspect = r.IsInInspect,
               Inspect_UrlFilter = r.InspectUrlFilter,
               DisableDeployments = r.DisableDeployments,
               HasDeployPermissions = userMinimal.isAdmin || r.OwnerId == userMinimal.userId || r.Users.Any(qu => qu.UserId == userMinimal.userId && qu.Role.Holograms.HasFlag((Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.HologramPermissions)0x300000L)),
               Type = r.Type,
               EnvironmentName = r.EnvironmentName,
               GitRepo = r.Deployment.Hologram.Git_RepoName,
               GitBranch = r.Deployment.Hologram.Git_Branch,
               LoggingHandlingMode_IP = r.LoggingHandlingMode_IP,
               LoggingHandlingMode_Email = r.LoggingHandlingMode_Email,
               LoggingHandlingMode_Telephone = r.LoggingHandlingMode_Telephone,
               LoggingHandlingMode_CreditCard = r.LoggingHandlingMode_CreditCard,
               LogLevel_Prism = r.LogLevel_Prism,
               LogLevel_Kaleidoscope = r.LogLevel_Kaleidoscope,
               LogLevel_Firefly = r.LogLevel_Firefly,
               LogLevel_Lighthouse = r.LogLevel_Lighthouse,
               LoggingFlags_Prism = r.LoggingFlags_Prism,
               LoggingFlags_Kaleidoscope = r.LoggingFlags_Kaleidoscope,
               LoggingFlags_Firefly = r.LoggingFlags_Firefly,
               LoggingFlags_Lighthouse = r.LoggingFlags_Lighthouse,
               IncidentType = r.Incidents.Where(i => (int)i.State == (int)IncidentStates.Active).Max(i => (Welbelio.Glow.SDK.IncidentTypes?)i.IncidentType),
               Domains = r.QuantumSpaceDomains.Select(q => new qSpaceManagement.GetInfo.qSpaceInfo.DomainInfo()
               {
                  Domain = q.Domain,
                  CertificateId = q.CertificateId ?? -1,
                  StrictTransportSecurity = q.StrictTransportSecurity,
                  DefaultService = q.DefaultService
               }).ToList(),
               ExtraCORS = r.ExtraCORS,
               AllowedUsers = r.Users.Select(u => new qSpaceManagement.GetInfo.qSpaceInfo.UserInfo
               {
                  Id = u.UserId,
                  Username = u.User.Username
               }).ToList(),
               Children = r.Children.OrderBy(r => r.Order).Select(r => r.Child.Name).ToList(),
               XFrameOptions = r.XFrameOptions,
               GlobalRateLimit = r.GlobalRateLimit,
               ServerTimings = r.ServerTimings,
               ResponseCompression = new()
               {
                  Enabled = r.ResponseCompression,
                  EnableForHttps = r.ResponseCompressionOverHttps,
                  SetMimeTypes = r.ResponseCompression_MimeTypes,
                  SetExcludedMimeTypes = r.ResponseCompression_ExcludeMimeTypes
               },
               ResponseCaching = new()
               {
                  Enabled = r.ResponseCaching,
               }
            }).ToListAsync();

            // This branch returns a failure with no message.
            if (data is null)
            {
               return new qSpaceManagement.List.Response
               {
                  IsSuccess = false
               };
            }

            foreach (var r in data)
            {
               // Spaces missing from the registry keep whatever Health value the projection gave
               // them.
               if (Registry.QuantumSpaces.TryGetValue(r.Id, out var qs))
               {
                  // A null or empty metrics log falls back to the default value of the metrics
                  // type.
                  var metrics = qs.MetricsLog?.FrontOrDefault() ?? default;
                  // A disabled space, or one with zero services, is reported at health 1 whatever
                  // its metrics say. For example, an enabled space with no services still gets 1f.
                  if (!r.IsEnabled || qs.Services.Count == 0)
                  {
                     r.Health = 1f;
                  }
                  else
                  {
                     // Uses the P0 health figure from the front entry of the metrics log.
                     r.Health = metrics.Health.P0;
                  }
               }
            }

            // The SQLite warning is shown only when the registry reports SQLite in use and at
            // least one listed space has the Firefly type.
            return new qSpaceManagement.List.Response
            {
               IsSuccess = true,
               DefaultQuantumSpace = DefaultQuantumSpace,
               qSpaces = data,
               ShowWarning_SQLite = Registry.IsAnyUsingSQLite && data.Any(q => (Welbelio.Glow.SDK.QuantumSpaceTypes)q.Type == Welbelio.Glow.SDK.QuantumSpaceTypes.Firefly),
               AdminIncidents = await AdminIncidents,
               UserIncidents = await UserIncidents
            };
         }
         catch (Exception ex)
         {
            // Reports the inner exception's message when there is one, otherwise the exception's
            // own message.
            return new qSpaceManagement.List.Response
            {
               IsSuccess = false,
               Message = ex.InnerException?.Message ?? ex.Message
            };
         }
      }
    }
}
