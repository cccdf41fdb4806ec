using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.SDK;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class mainChannel
{
    /// <summary>
    /// Creates the space with Helpers.CreateNewQuantumSpaceWithDefaults (the calling user owns it),
    /// applies the request's settings, saves it and registers it in memory as startup does.
    /// </summary>
    async Task<qSpaceManagement.Create.Response> handle_qSpaceManagement_Create(qSpaceManagement.Create.Request req, CancellationToken cancellationToken)
    {
        try
        {
            // Admins, and users given "Can create new Quantum Spaces" (User.AllowCreatingNewQuantumSpaces)
            if (!user.IsAdmin && !user.AllowCreatingNewQuantumSpaces)
                return new qSpaceManagement.Create.Response { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };

            var name = req.qSpaceName?.TrimOrNull();
            if (string.IsNullOrWhiteSpace(name))
                return new qSpaceManagement.Create.Response { IsSuccess = false, Message = "Invalid name specified for qspace" };

            QuantumSpaceInfo spaceInfo;
            await Registry.QuantumSpaceLocker.GetLockAsync(cancellationToken);
            try
            {
                if (Registry.QuantumSpaces2.ContainsKey(name.ToLowerInvariant()))
                    return new qSpaceManagement.Create.Response { IsSuccess = false, Message = $"qSpace '{name}' already exists" };

                await using var db = Registry.DB_Master.GetDB();

                var qSpaceModel = await Helpers.CreateNewQuantumSpaceWithDefaults(db, name, user.Id, req.Type);
                qSpaceModel.Description = req.Description;
                qSpaceModel.EnvironmentName = req.EnvironmentName;
                qSpaceModel.IsVirtual = req.IsVirtual;
                qSpaceModel.DisableDeployments = req.DisableDeployments;
                qSpaceModel.LoggingHandlingMode_IP = req.LoggingHandlingMode_IP;
                qSpaceModel.LoggingHandlingMode_Email = req.LoggingHandlingMode_Email;
                qSpaceModel.LoggingHandlingMode_Telephone = req.LoggingHandlingMode_Telephone;
                qSpaceModel.LoggingHandlingMode_CreditCard = req.LoggingHandlingMode_CreditCard;
                qSpaceModel.LogLevel_Prism = req.LogLevel_Prism;
                qSpaceModel.LogLevel_Kaleidoscope = req.LogLevel_Kaleidoscope;
                qSpaceModel.LogLevel_Firefly = req.LogLevel_Firefly;
                qSpaceModel.LogLevel_Lighthouse = req.LogLevel_Lighthouse;
                qSpaceModel.LoggingFlags_Prism = req.LoggingFlags_Prism;
                qSpaceModel.LoggingFlags_Kaleidoscope = req.LoggingFlags_Kaleidoscope;
                qSpaceModel.LoggingFlags_Firefly = req.LoggingFlags_Firefly;
                qSpaceModel.LoggingFlags_Lighthouse = req.LoggingFlags_Lighthouse;
                qSpaceModel.ExtraCORS = req.ExtraCORS?.GetUnique()?.ToJSON(indent: false)!;
                // A request that leaves these unset (the CLI's: null, 0) keeps the defaults; a
                // rate limit of 0 would refuse every request (-1 turns it off).
                qSpaceModel.XFrameOptions = req.XFrameOptions ?? qSpaceModel.XFrameOptions;
                qSpaceModel.GlobalRateLimit = req.GlobalRateLimit != 0 ? req.GlobalRateLimit : qSpaceModel.GlobalRateLimit;
                qSpaceModel.ServerTimings = req.ServerTimings;
                qSpaceModel.ResponseCompression = req.ResponseCompression?.Enabled ?? true;
                qSpaceModel.ResponseCompressionOverHttps = req.ResponseCompression?.EnableForHttps ?? true;
                qSpaceModel.ResponseCompression_MimeTypes = req.ResponseCompression?.MimeTypes == null ? null : string.Join(",", req.ResponseCompression.MimeTypes).TrimOrNull();
                qSpaceModel.ResponseCompression_ExcludeMimeTypes = req.ResponseCompression?.ExcludedMimeTypes == null ? null : string.Join(",", req.ResponseCompression.ExcludedMimeTypes).TrimOrNull();
                qSpaceModel.ResponseCaching = req.ResponseCaching?.Enabled ?? true;

                // Children as in qSpace.Manage.Edit: only a virtual space takes them, never a
                // virtual child, and a non-admin only spaces they own.
                var children = new List<QuantumSpaceInfo>();
                if (req.IsVirtual && req.Children != null)
                {
                    qSpaceModel.Children = new List<QuantumSpaceChild>();
                    int childOrder = 0;
                    foreach (long childId in req.Children.GetUnique())
                    {
                        QuantumSpace? childQSpace = await db.QuantumSpaces.Where(q => q.Id == childId).FirstOrDefaultAsync(cancellationToken);
                        if (childQSpace == null)
                            throw new Exception($"Could not find child qspace id:{childId}");
                        if (childQSpace.IsVirtual)
                            throw new Exception($"Cannot have virtual qspace '{childQSpace.Name}' for a child");
                        if (!user.IsAdmin && childQSpace.OwnerId != user.Id)
                            throw new Exception($"Access denied for qspace '{childQSpace.Name}'");
                        qSpaceModel.Children.Add(new() { Child = childQSpace, Order = childOrder++ });
                        if (Registry.QuantumSpaces.TryGetValue(childId, out QuantumSpaceInfo? childInfo))
                            children.Add(childInfo);
                    }
                }

                if (req.Domains != null && req.Domains.Count > 0)
                {
                    qSpaceModel.QuantumSpaceDomains = new List<QuantumSpaceDomain>();
                    foreach (var (domainName, domainInfo) in req.Domains)
                    {
                        if (string.IsNullOrWhiteSpace(domainName))
                            continue;
                        var domain = new QuantumSpaceDomain
                        {
                            Domain = domainName.Trim(),
                            StrictTransportSecurity = domainInfo?.StrictTransportSecurity ?? false,
                            DefaultService = domainInfo?.DefaultService?.TrimOrNull(),
                        };
                        if (domainInfo != null && domainInfo.CertificateId > 0)
                            domain.CertificateId = domainInfo.CertificateId;
                        else if (req.GenerateDevCertificates)
                        {
                            try
                            {
                                domain.Certificate = Helpers.GenerateNewDevCertificateForQspace(qSpaceModel.NameProper, domain.Domain);
                            }
                            catch (Exception ex)
                            {
                                DebugEx.Assert(ex, $"Failed to setup '{qSpaceModel.NameProper}' certificate");
                            }
                        }
                        qSpaceModel.QuantumSpaceDomains.Add(domain);
                    }
                }

                await db.AddAsync(qSpaceModel, cancellationToken);
                await db.SaveChangesAsync(cancellationToken);

                // In-memory registration, as at startup (Program)
                var spaceDirectory = Registry.GetDirectory_QSpace(qSpaceModel.Id);
                if (!Directory.Exists(spaceDirectory))
                {
                    try { Directory.CreateDirectory(spaceDirectory); }
                    catch { }
                }

                spaceInfo = new QuantumSpaceInfo(qSpaceModel.Id)
                {
                    Name = qSpaceModel.NameProper,
                    IsEnabled = qSpaceModel.IsEnabled,
                    IsVirtual = qSpaceModel.IsVirtual,
                    SlotId = qSpaceModel.SlotId,
                    OwnerId = qSpaceModel.OwnerId.GetValueOrDefault(),
                    DeploymentId = null,
                    Directory = spaceDirectory,
                };
                if (!spaceInfo.SlotId.HasValue)
                    await spaceInfo.ReserveSlot();
                await spaceInfo.RebuildServiceInfo();

                foreach (var child in children)
                {
                    child.Parents.Add(spaceInfo);
                    spaceInfo.Children.Add(child);
                }

                lock (Registry.QuantumSpaces)
                {
                    Registry.QuantumSpaces2.Add(qSpaceModel.Name, spaceInfo);
                    Registry.QuantumSpaces.Add(spaceInfo.Id, spaceInfo);
                }
            }
            finally
            {
                Registry.QuantumSpaceLocker.ReleaseLock();
            }

            try
            {
                await Helpers.broadcastQspaceDomainUpdates(spaceInfo.Id);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Failed to broadcast domain updates", false);
            }

            await Helpers.SubmitTimelineEntry(spaceInfo.Id,
                                              user.Id,
                                              Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages.user_created_quantum_space)
                         .WithValue_User("user", user)
                         .WithValue_QuantumSpace("qspace", spaceInfo)
                         .SubmitAsync(Registry.DB_Master);

            return new qSpaceManagement.Create.Response { IsSuccess = true };
        }
        catch (System.Exception oEx)
        {
            return new qSpaceManagement.Create.Response { IsSuccess = false, Message = oEx.InnerException?.Message ?? oEx.Message };
        }
    }

    /// <summary>
    /// Same flow as SetEnabled: existence, basic access, then delegation to an impersonation
    /// channel (qSpace.Manage.Edit).
    /// </summary>
    async Task<qSpaceManagement.Edit.Response> handle_qSpaceManagement_Edit(qSpaceManagement.Edit.Request req, CancellationToken cancellationToken)
    {
        try
        {
            var qSpaceId = req.qSpaceId;

            if (!Registry.QuantumSpaces.TryGetValue(qSpaceId, out QuantumSpaceInfo spaceInfo))
            {
                return new qSpaceManagement.Edit.Response
                {
                    IsSuccess = false,
                    Message = $"qSpace id:{qSpaceId} does not exist"
                };
            }

            // Check for user basic access
            if (!await HasBasicAccessAsync(user, qSpaceId))
            {
                return new qSpaceManagement.Edit.Response
                {
                    IsSuccess = false,
                    IsPermissionDenied = true,
                    Message = $"Access Denied. You are not authorized to perform this operation"
                };
            }

            // Redirect request to the qSpace itself
            await using var iChan = await qSpaceChannel.CreateImpersonationChannel(spaceInfo, user);

            var qSpaceChannelResponse = (API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Edit.Response)
                (
                    await iChan.handle_qSpace_Manage_Edit(req, cancellationToken)
                );

            if (qSpaceChannelResponse == null)
            {
                throw new Exception("Null internal response");
            }

            return new qSpaceManagement.Edit.Response
            {
                IsSuccess = qSpaceChannelResponse.IsSuccess,
                IsPermissionDenied = qSpaceChannelResponse.IsPermissionDenied,
                Message = qSpaceChannelResponse.Message,
                NeedsDeployment = qSpaceChannelResponse.NeedsDeployment
            };
        }
        catch (System.Exception oEx)
        {
            return new qSpaceManagement.Edit.Response { IsSuccess = false, Message = oEx.InnerException?.Message ?? oEx.Message };
        }
    }
}
