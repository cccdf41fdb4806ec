/*
 * Looks up one quantum space, by name or by id, for the connected user, and returns its settings,
 * access rights, domains, members, child spaces and entities. The handler opens a master database
 * context, runs a single projected query, and wraps the first match in a Response. A missing space
 * and a thrown exception both come back as a failed Response, not as an exception.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Prism;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using Welbelio.Glow.SDK.Photons;
using Welbelio.Glow.SDK;
using Welbelio.Services.Glow.Report.v1.API;
using ListResponse = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Response;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class mainChannel : IDisposable
    {
        /// <summary>
        /// Reads the current user from the connection's user field, so it must run after that field
        /// is set.
        /// </summary>
        public async Task<Response> handle_qSpaceManagement_GetInfo(Request req)
        {
            // Every failure below, including database errors, is turned into a failed Response
            // instead of reaching the caller.
            try
            {
                var spaceId = req.ById;
                // A given name takes precedence over ById. A null ByName leaves spaceName null
                // through the null-conditional, so the lookup falls back to the id. The name is
                // lowercased before it is compared with the Name column, while the projection
                // returns NameProper as the display name.
                var spaceName = req.ByName?.ToLowerInvariant().TrimOrNull();

                // The context is disposed when the method exits, including when it exits through
                // the catch block.
                await using var DB = Registry.DB_Master.GetDB();

                // Copied into locals that the query expressions below read as values.
                var userId = user.Id;
                var isAdmin = user.IsAdmin;

                var response = new ListResponse
                {
                    IsSuccess = true,
                    DefaultQuantumSpace = await Welbelio.Glow.Lighthouse.Registry.DefaultQuantumSpace.ConfigureAwait(false),
                    qSpaces = []
                };

                // The whole projection sits in one Select, so EF Core can translate it into a
                // single query, and FirstOrDefaultAsync yields null when no row matches. HasAccess
                // is true for admins, the owner, or any member row for the user.
                // HasDeployPermissions also needs the member's role Holograms value to contain
                // every bit of the given mask, because HasFlag tests all bits. Null OwnerId and
                // DeploymentId become 0, and a null CertificateId becomes -1. Children come back
                // as child names sorted by Order. Entities are flattened from all entity groups
                // into one list.
                var info = await (spaceName != null
                    ? DB.QuantumSpaces.Where(q => q.Name == spaceName)
                    : DB.QuantumSpaces.Where(q => q.Id == spaceId))
                    .Select(r => new qSpaceInfo()
                    {
                        Id = r.Id,
                        Name = r.NameProper,
                        Description = r.Description,
                        IsOwner = r.OwnerId == user.Id,
                        HasAccess = isAdmin || r.OwnerId == userId || r.Users.Any(qu => qu.UserId == userId),
                        OwnerId = r.OwnerId ?? 0,
                        OwnerUsername = r.Owner.Username,
                        IsEnabled = r.IsEnabled,
                        IsVirtual = r.IsVirtual,
                        IsInMaintenance = r.IsInMaintenance,
                        DisableDeployments = r.DisableDeployments,
                        HasDeployPermissions = isAdmin || r.OwnerId == userId || r.Users.Any(qu => qu.UserId == userId && qu.Role.Holograms.HasFlag((Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.HologramPermissions)3145728)),
                        Type = r.Type,
                        EnvironmentName = r.EnvironmentName,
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
                        IncidentType = r.Incidents.Where(i => i.State == 0).Max(i => i.IncidentType),
                        Domains = r.QuantumSpaceDomains.Select(q => new qSpaceInfo.DomainInfo()
                        {
                            Domain = q.Domain,
                            CertificateId = q.CertificateId ?? -1,
                            StrictTransportSecurity = q.StrictTransportSecurity,
                            DefaultService = q.DefaultService
                        }).ToList(),
                        ExtraCORS = r.ExtraCORS,
                        AllowedUsers = r.Users.Select(u => new qSpaceInfo.UserInfo()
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
                            SetExcludedMimeTypes = r.ResponseCompression_ExcludeMimeTypes,
                        },
                        ResponseCaching = new()
                        {
                            Enabled = r.ResponseCaching
                        },
                        DeploymentId = r.DeploymentId ?? 0,
                        DeploymentVersion = r.DeploymentVersion,
                        SlotId = r.SlotId,
                        HasFaultedAlerts = r.Alerts.Any(a => a.IsEnabled && a.IsFaulted),
                        Entities = r.EntityGroups.SelectMany(eg => eg.Entities).Select(e => new qSpaceInfo.EntityInfo()
                        {
                            EntityType = e.SdkType,
                            EntityId = e.Id,
                            EntityName = e.Name
                        }).ToList()
                    })
                    .FirstOrDefaultAsync().ConfigureAwait(false);

                // Null here means no space matched the name or id.
                if (info is not null)
                {
                    return new Response()
                    {
                        IsSuccess = true,
                        Info = info
                    };
                }
                else
                {
                    // Carries no Message, so the caller sees failure without a reason.
                    return new Response()
                    {
                        IsSuccess = false
                    };
                }
            }
            catch (Exception ex)
            {
                // Uses the inner exception's message when there is one, otherwise the exception's
                // own message.
                return new Response()
                {
                    IsSuccess = false,
                    Message = ex.InnerException?.Message ?? ex.Message
                };
            }
        }
    }
}
