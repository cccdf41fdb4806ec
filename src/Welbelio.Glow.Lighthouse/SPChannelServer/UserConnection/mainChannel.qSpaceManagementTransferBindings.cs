/*
 * Moves domain bindings from one quantum space to another on a client's request. The request is
 * rejected if its domain list is bad, if the caller lacks admin or owner access to either space,
 * or if the registry cannot give runtime info for both spaces. The matching domain rows in the
 * master database are then pointed at the destination space and saved. After the save, one
 * timeline entry is written to each space and, when a fiber message queue exists, a transfer
 * announcement is broadcast. Any exception is turned into a failed response instead of being
 * thrown.
 */
using System.Buffers.Binary;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using Certes;
using Certes.Acme;
using Microsoft.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Welbelio;
using static Welbelio.Extensions;
using Welbelio.Glow.API;
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.API.Internal.Kaleidoscope;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK.Photons;
using Welbelio.SPChannel;
using Welbelio.VFSharp.Common.Types.Collections;


namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

#nullable enable
internal sealed partial class mainChannel : IDisposable
{
    public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Response> handle_qSpaceManagement_TransferBindings(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Request req)
    {
        Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Response resp;
        try
        {
            var fromqSpaceId = req.FromQuantumSpaceId;
            var toqSpaceId = req.ToQuantumSpaceId;
            var fiber = Registry.SystemFiberMQ;

            // The context is disposed asynchronously when the method leaves, so every early return
            // below also releases it.
            await using var db = Registry.DB_Master.GetDB();
            {
                var reqBindings = req.DomainBindings;
                // One blank entry rejects the whole request rather than being skipped: ["a.com", "
                // "] fails before any access check runs.
                if (reqBindings == null || reqBindings.Count == 0 || reqBindings.Any(v => string.IsNullOrWhiteSpace(v)))
                {
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Response
                    {
                        IsSuccess = false,
                        Message = "Invalid domain binding list received.",
                    };
                }
                // The source space is checked first, so a caller with rights to neither space gets
                // the source-space message.
                if (!HasAdminOrOwnerAccess(user, fromqSpaceId))
                {
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Response
                    {
                        IsSuccess = false,
                        Message = "Access Denied. You are not authorized to perform this operation (to source qspace)",
                    };
                }
                if (!HasAdminOrOwnerAccess(user, toqSpaceId))
                {
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Response
                    {
                        IsSuccess = false,
                        Message = "Access Denied. You are not authorized to perform this operation (to destination qspace)",
                    };
                }

                // Both lookups fall back to null, and a missing entry for either space stops the
                // request before anything is written.
                var srcqSpaceInfo = Registry.QuantumSpaces.TryGetOrDefault(fromqSpaceId, null);
                var dstqSpaceInfo = Registry.QuantumSpaces.TryGetOrDefault(toqSpaceId, null);
                if (srcqSpaceInfo == null || dstqSpaceInfo == null)
                {
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Response
                    {
                        IsSuccess = false,
                        Message = "Internal error. Could not resolve qspace runtime info.",
                    };
                }
                
                // Only rows bound to the source space whose domain is in the request are loaded.
                // Requested domains that are absent are dropped without error: a request for [a,
                // b] where only a is bound to the source moves just a and still succeeds.
                var domains = await db.QuantumSpaceDomains
                                .Where(b => b.QuantumSpaceId == fromqSpaceId && reqBindings.Contains(b.Domain))
                                .ToListAsync();
                // No matching rows means nothing can move, so this is reported as a failure and
                // not as an empty success.
                if (domains == null || domains.Count == 0)
                {
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Response
                    {
                        IsSuccess = false,
                        Message = "No domain binding found in source quantum space.",
                    };
                }

                // These edits only change tracked entities and nothing is written yet.
                foreach (var d in domains)
                {
                    d.QuantumSpaceId = toqSpaceId;
                }

                // One save commits every reassignment together. The timeline and announcement
                // steps run only after it, so if they throw, the move stays committed but the
                // reply reports failure.
                await db.SaveChangesAsync();

                // The domain value comes from the requested list, not the matched rows. It is
                // stored both as a comma-joined string and as JSON.
                await Helpers.SubmitTimelineEntry(fromqSpaceId, user.Id, Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages.user_transfered_domain_fromto_quantum_space)
                    .WithValue_User("user", user)
                    .WithValue_QuantumSpace("src_qspace", srcqSpaceInfo)
                    .WithValue_QuantumSpace("dst_qspace", dstqSpaceInfo)
                    .WithValue("domain", String.Join(",", reqBindings), reqBindings?.ToJSON())
                    .SubmitAsync(Registry.DB_Master);
                // The same entry is repeated under the destination space so the transfer shows up
                // in both timelines.
                await Helpers.SubmitTimelineEntry(toqSpaceId, user.Id, Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages.user_transfered_domain_fromto_quantum_space)
                    .WithValue_User("user", user)
                    .WithValue_QuantumSpace("src_qspace", srcqSpaceInfo)
                    .WithValue_QuantumSpace("dst_qspace", dstqSpaceInfo)
                    .WithValue("domain", String.Join(",", reqBindings), reqBindings?.ToJSON())
                    .SubmitAsync(Registry.DB_Master);

                // Without a fiber queue the broadcast is skipped and the transfer still reports
                // success.
                if (fiber != null)
                {
                    // Unlike the timeline entries, the announcement lists only the domains that
                    // actually moved.
                    var ann = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.QuantumSpaceDomainTransferAnnouncement
                    {
                        FromQuantumSpaceId = fromqSpaceId,
                        ToQuantumSpaceId = toqSpaceId,
                        Domains = domains.Select(b => b.Domain).ToList(),
                    };
                    
                    // The routing key is built from the broadcast topic token, so the message goes
                    // out as a broadcast.
                    var routingKey = fiber.BuildRoutingKey(
                                        Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken
                                    );
                    await fiber.SendMessage(
                            Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
                            routingKey,
                            ann
                        );
                        
                    // A fixed 500 ms wait runs before the success reply, and only when an
                    // announcement was sent.
                    await Task.Delay(500);
                }

                resp = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Response
                {
                    IsSuccess = true,
                };
            }
        }
        catch (Exception ex)
        {
            // The inner exception's message is used when there is one, since wrapped errors such
            // as database update failures carry the specific cause there.
            resp = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Response
            {
                IsSuccess = false,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }

        // resp is set by both the success path and the catch block, so it is always assigned here.
        return resp;
    }
}
#nullable restore
