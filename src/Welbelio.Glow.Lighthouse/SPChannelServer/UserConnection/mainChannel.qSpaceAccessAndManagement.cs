/*
 * Handles RPC requests on a user connection that open qSpace channels, open admin-only tunnels to
 * online entities, and change qSpace settings. Every handler first resolves the qSpace or entity
 * through the Registry and checks the connection's shared user field before it acts. Refusals come
 * back as denied channel responses or as responses with IsSuccess false and a message. SetDefault
 * writes the new default to the database, broadcasts the change over the fiber and then submits a
 * timeline entry, in that order. The enabled, maintenance, inspect and deployments handlers pass
 * the request to an impersonation qSpace channel and copy its IsSuccess and Message back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Fiber.EntityBus;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages.ChannelManagement;
using Welbelio.VFSharp.Common.Types.Collections;
using LQuery = System.Linq.Queryable;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class mainChannel: IDisposable
{

    #region Lighthouse Services

    #region LighthouseInfo
    #endregion

    #region qSpace
    /// <summary>
    /// Resolves the target qSpace, checks access, then accepts the channel and registers it for
    /// that qSpace. When a name is given it wins over req.Id: a name "Main" becomes "main", and if
    /// QuantumSpaces2 maps it to a space with Id 7, then 7 is used whatever req.Id holds. Unlike
    /// the other handlers here, there is no try/catch, so exceptions from the lookups or the access
    /// check leave this method.
    /// </summary>
    async Task<object> handle_qSpace_OpenChannel(CommonRPCChannel Channel, API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel.Request req, CancellationToken cancellationToken)
    {
        var qSpaceId = req.Id;
        // Lowercasing with the invariant culture makes "Main" and "MAIN" both look up the key
        // "main". A null name skips the name lookup and req.Id is used as is.
        var qSpaceName = req.qSpaceName?.ToLowerInvariant();
        
        qSpaceChannel oLHChannel = null;
        ChannelOpenResponse oChRsp;
        
        #region Get/Check qSpace
        if (qSpaceName != null)
        {
            // The pattern fails both when no entry is found, because ?. gives null, and when the
            // entry's Id is null. Either case denies the channel.
            if (Registry.QuantumSpaces2.TryGetOrDefault(qSpaceName)?.Id is not { } qSpaceId1)
            {
                return Channel.DenyNewChannel($"Invalid qSpace");
            }
            qSpaceId = qSpaceId1;
        }

        // This second lookup by id covers both paths. It is the only existence check when no name
        // was sent, and it supplies the spaceInfo later attached to the channel.
        var spaceInfo = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
        if (spaceInfo == null)
        {
            return Channel.DenyNewChannel("qSpace not found (in cache)");
        }
        #endregion
        
        #region Access Check
        // Access is checked only after the qSpace is known to exist, so an unknown id gets the
        // "not found" denial rather than the access one.
        if (!await HasBasicAccessAsync(user, qSpaceId))
        {
            return Channel.DenyNewChannel($"Access Denied. You are not authorized to open qSpace {req.qSpaceName}");
        }
        #endregion

        #region Accept Channel
        // AcceptNewChannel fills oChRsp through its out parameter. That response is returned even
        // when no channel object comes back.
        oLHChannel = Channel.AcceptNewChannel<qSpaceChannel>(req, out oChRsp);
        
        if (oLHChannel != null)
        {
            oLHChannel.qSpace = spaceInfo;
            oLHChannel.User = user;
            
            // The indexer assignment replaces any channel already stored for this qSpace id, so
            // the lookup keeps only the most recently opened channel per qSpace.
            Registry.SPChannelServer.QSpace2ConnectionLookup[spaceInfo.Id] = oLHChannel;   // Register Channel in the mappings
        }
        #endregion

        return oChRsp;
    }

    /// <summary>
    /// Builds a two-sided tunnel. First it opens a broker tunnel to the entity over the fiber, then
    /// it accepts the user's channel, then it links the two. The checks run in this order: admin,
    /// entity id, fiber present, entity online. The first failing check decides the denial message.
    /// </summary>
    async Task<ChannelOpenResponse> handle_qSpace_OpenEntityTunnel(CommonRPCChannel Channel, API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenEntityTunnel.Request req, CancellationToken cancellationToken)
    {
        var ID_TAG = $"{nameof(handle_qSpace_OpenEntityTunnel)}";
        try
        {
            if (!user.IsAdmin)
            {
                return Channel.DenyNewChannel($"Access Denied. You are not authorized to open tunnel to entity");
            }
            
            // Trimming turns a whitespace-only id into an empty string, so "   " is denied just
            // like null.
            var entityId = req.EntityId?.Trim();
            if (string.IsNullOrEmpty(entityId))
            {
                return Channel.DenyNewChannel($"Invalid Entity Id");
            }
            
            var lighthouseFiber = Registry.SystemFiberMQ;
            if (lighthouseFiber == null)
            {
                return Channel.DenyNewChannel($"Could not get fiber");
            }

            if (!Registry.EntityManager.IsOnline(entityId))
            {
                return Channel.DenyNewChannel($"Entity is not online");
            }
            
            // Stablish Warehouse Tunnel
            var brokerTunnelRsp = new AsyncRef<object>();
            // Sends an OpenBlazeTunnel request with QuantumSpaceId 0 on the entity bus exchange,
            // routed by entity type and id. CancellationToken.None is passed, so the request's
            // token does not cancel this call. brokerTunnelRsp receives whatever reply object the
            // broker returns.
            var tunnelChannel = await lighthouseFiber.CreateTunnel(
                API.Internal.Fiber.EntityBus.Constants.ExchangeName, lighthouseFiber.BuildRoutingKey(req.EntityType, entityId),
                new API.Internal.Fiber.EntityBus.Messages.OpenBlazeTunnel.Request()
                {
                    QuantumSpaceId = 0
                },
                CancellationToken.None,
                null,
                brokerTunnelRsp
            ).ConfigureAwait(false);
                
            if (tunnelChannel == null)
            {
                // When the broker gave a reply, its text is appended in parentheses so the caller
                // can see why the tunnel failed.
                return Channel.DenyNewChannel($"Could not open tunnel to entity {brokerTunnelRsp?.ToString()?.WrapWithParenthesis(true)}");
            }
            
            // Stablish user2warehouse Tunnel
            var oChRsp = null as ChannelOpenResponse;
            // The user side is accepted only after the broker tunnel exists. A failure before this
            // point leaves no user channel to link.
            var userTunnelChannel = Channel.AcceptNewChannel<TunnelChannel>(req, out oChRsp);
            if (userTunnelChannel == null)
            {
                return Channel.DenyNewChannel($"Could not get user tunnel");
            }
                
            // Link Channels
            bool isOk = TunnelChannel.LinkChannels(userTunnelChannel, tunnelChannel);
            
            // Returned when the two accepted channels could not be joined, even though both were
            // opened.
            if (!isOk)
            {
                return Channel.DenyNewChannel($"Could not link channels");
            }
            
            return oChRsp;
        }
        catch (System.Exception oEx)
        {
            // Any exception is logged through DebugEx.Assert and then turned into a denial that
            // carries the exception message, so this method does not throw.
            DebugEx.Assert(oEx, "Unhandled exception in handle_qSpace_OpenKaleidoscopeTunnel", false);
            return Channel.DenyNewChannel($"Could not open channel ({oEx.Message})");
        }
    }
    #endregion

    #region qSpaceManagement
    
    /// <summary>
    /// Makes one qSpace the default. The id must exist in the cache and the user must be an admin.
    /// The database write must succeed before any broadcast or timeline entry happens.
    /// </summary>
    async Task<qSpaceManagement.SetDefault.Response> handle_qSpaceManagement_SetDefault(qSpaceManagement.SetDefault.Request req, CancellationToken cancellationToken)
    {
        const string logScope = nameof(handle_qSpaceManagement_SetDefault);
        try
        {
            var lighthouseFiber = Registry.SystemFiberMQ;

            var qSpaceId = req.qSpaceId;
            QuantumSpaceInfo spaceInfo = null;

            // The cached spaceInfo is needed later for the notification id, the timeline values
            // and the deployment id.
            if (!Registry.QuantumSpaces.TryGetValue(qSpaceId, out spaceInfo))
            {
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDefault.Response
                {
                    IsSuccess = false,
                    Message = $"qSpace id:{qSpaceId} does not exist"
                };
            }

            // Only admin user can modify this property
            if (!user.IsAdmin)
            {
                // The existence check runs before this admin check, so an unknown id gets the
                // "does not exist" message whatever the user's role.
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDefault.Response
                {
                    IsSuccess = false,
                    Message = $"Access Denied. You are not authorized to perform this operation"
                };
            }

            // Write info to DB
            if (!await Registry.SetDefaultQuantumSpace(qSpaceId).ConfigureAwait(false))
            {
                // Returned when SetDefaultQuantumSpace reports false. Nothing is broadcast and no
                // timeline entry is written.
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDefault.Response
                {
                    IsSuccess = false,
                    Message = $"Could not write value to database"
                };
            }

            // Notify to all lighthouse modules
            if (lighthouseFiber != null)
            {
                // The notification is built only when SystemFiberMQ is present. Without a fiber
                // the broadcast is skipped and the call can still report success.
                var notification = new DefaultQuantumSpaceChanged()
                {
                    NewDefaultQuantumSpace = spaceInfo.Id
                };

                // Published on the announcement bus exchange with the broadcast topic token as
                // routing key, so it is not addressed to a single module.
                await lighthouseFiber.SendMessage(
                    API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
                    lighthouseFiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken), notification).ConfigureAwait(false);
            }

            // Records which user set which qSpace as default, tagged with the space's deployment
            // id and written through DB_Master. If this throws, the catch reports IsSuccess false
            // even though the database write has already succeeded.
            await Helpers.SubmitTimelineEntry(
                quantumSpaceId: spaceInfo.Id,
                userId: user.Id,
                message: eMessages.user_set_default_quantum_space
            ).WithValue_User("user", user)
             .WithValue_QuantumSpace("qspace", spaceInfo)
             .ForDeploymentId(spaceInfo?.DeploymentId)
             .SubmitAsync(Registry.DB_Master);

            return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDefault.Response
            {
                IsSuccess = true
            };
        }
        catch (System.Exception oEx)
        {
            // The inner exception's message is preferred when there is one, so a wrapped exception
            // reports its cause rather than the wrapper's text.
            return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDefault.Response { IsSuccess = false, Message = oEx.InnerException?.Message ?? oEx.Message };
        }
    }
    
    /// <summary>
    /// Toggles whether a qSpace is enabled. The request is checked for an existing qSpace and for
    /// basic access, then passed unchanged to the qSpace's own SetEnabled handler through an
    /// impersonation channel.
    /// </summary>
    async Task<qSpaceManagement.SetEnabled.Response> handle_qSpaceManagement_SetEnabled(qSpaceManagement.SetEnabled.Request req, CancellationToken cancellationToken)
    {
        const string logScope = nameof(handle_qSpaceManagement_SetEnabled);
        try
        {
            var qSpaceId = req.qSpaceId;
            var isEnabled = req.IsEnabled;

            if (!Registry.QuantumSpaces.TryGetValue(qSpaceId, out QuantumSpaceInfo spaceInfo))
            {
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetEnabled.Response
                {
                    IsSuccess = false,
                    Message = $"qSpace id:{qSpaceId} does not exist"
                };
            }

            // Check for user basic access
            if (!await HasBasicAccessAsync(user, qSpaceId))
            {
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetEnabled.Response
                {
                    IsSuccess = false,
                    Message = $"Access Denied. You are not authorized to perform this operation"
                };
            }

            // Redirect request to the qSpace itself
            await using var iChan = await qSpaceChannel.CreateImpersonationChannel(spaceInfo, user);

            // iChan is declared with await using, so it is disposed asynchronously only when this
            // method exits, after the response has been read. The explicit cast throws if the
            // inner handler returns another type, and that exception ends up in the catch below. A
            // null result passes the cast and is caught by the check that follows.
            var qSpaceChannelResponse = (API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetEnabled.Response)
                (
                    await iChan.handle_qSpace_Manage_SetEnabled(req, cancellationToken)
                );

            if (qSpaceChannelResponse == null)
            {
                // This throw goes to the local catch, which turns it into IsSuccess false with the
                // message "Null internal response".
                throw new Exception("Null internal response");
            }

            // Only IsSuccess and Message are carried over from the qSpace-level response into the
            // management response type.
            return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetEnabled.Response
            {
                IsSuccess = qSpaceChannelResponse.IsSuccess,
                Message = qSpaceChannelResponse.Message
            };
        }
        catch (System.Exception oEx)
        {
            // Exceptions from the access check, channel creation or the forwarded call all become
            // a failed response here, with the inner message preferred.
            return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetEnabled.Response { IsSuccess = false, Message = oEx.InnerException?.Message ?? oEx.Message };
        }
    }

    /// <summary>
    /// Same flow as SetEnabled, for maintenance mode: existence check, basic access check, then the
    /// impersonation channel's SetMaintenance handler does the work and its result is copied back.
    /// </summary>
    async Task<qSpaceManagement.SetMaintenance.Response> handle_qSpaceManagement_SetMaintenance(qSpaceManagement.SetMaintenance.Request req, CancellationToken cancellationToken)
    {
        const string logScope = nameof(handle_qSpaceManagement_SetMaintenance);
        try
        {
            var lighthouseFiber = Registry.SystemFiberMQ;

            var qSpaceId = req.qSpaceId;
            var isInMaintenance = req.IsInMaintenance;

            if (!Registry.QuantumSpaces.TryGetValue(qSpaceId, out QuantumSpaceInfo spaceInfo))
            {
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetMaintenance.Response
                {
                    IsSuccess = false,
                    Message = $"qSpace id:{qSpaceId} does not exist"
                };
            }

            // Check for user basic access
            if (!await HasBasicAccessAsync(user, qSpaceId))
            {
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetMaintenance.Response
                {
                    IsSuccess = false,
                    Message = $"Access Denied. You are not authorized to perform this operation"
                };
            }

            // Redirect request to the qSpace itself
            await using var iChan = await qSpaceChannel.CreateImpersonationChannel(spaceInfo, user);
            
            // An unexpected response type makes the cast throw, and a null response is caught by
            // the check below. Both end as IsSuccess false.
            var qSpaceChannelResponse = (API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetMaintenance.Response)
                (
                    await iChan.handle_qSpace_Manage_SetMaintenance(req, cancellationToken)
                );

            if (qSpaceChannelResponse == null)
            {
                throw new Exception("Null internal response");
            }

            return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetMaintenance.Response
            {
                IsSuccess = qSpaceChannelResponse.IsSuccess,
                Message = qSpaceChannelResponse.Message
            };
        }
        catch (Exception oEx)
        {
            // A failed response carries the inner exception's message when present, otherwise the
            // outer one.
            return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetMaintenance.Response { IsSuccess = false, Message = oEx.InnerException?.Message ?? oEx.Message };
        }
    }
    
    /// <summary>
    /// Same flow for inspect mode. The qSpace-level SetInspectMode handler decides the outcome, and
    /// this method only checks existence and access and translates the response.
    /// </summary>
    async Task<qSpaceManagement.SetInspectMode.Response> handle_qSpaceManagement_SetInspectMode(qSpaceManagement.SetInspectMode.Request req, CancellationToken cancellationToken)
    {
        const string logScope = nameof(handle_qSpaceManagement_SetInspectMode);
        try
        {
            var lighthouseFiber = Registry.SystemFiberMQ;

            var qSpaceId = req.qSpaceId;
            var isInInspect = req.IsInInspect;

            if (!Registry.QuantumSpaces.TryGetValue(qSpaceId, out QuantumSpaceInfo spaceInfo))
            {
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetInspectMode.Response
                {
                    IsSuccess = false,
                    Message = $"qSpace id:{qSpaceId} does not exist"
                };
            }

            // Check for user basic access
            if (!await HasBasicAccessAsync(user, qSpaceId))
            {
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetInspectMode.Response
                {
                    IsSuccess = false,
                    Message = $"Access Denied. You are not authorized to perform this operation"
                };
            }

            // Redirect request to the qSpace itself
            await using var iChan = await qSpaceChannel.CreateImpersonationChannel(spaceInfo, user);

            // The cast result is read before the impersonation channel is disposed at method exit.
            var qSpaceChannelResponse = (API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetInspectMode.Response)
                (
                    await iChan.handle_qSpace_Manage_SetInspectMode(req, cancellationToken)
                );

            if (qSpaceChannelResponse == null)
            {
                throw new Exception("Null internal response");
            }

            return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetInspectMode.Response
            {
                IsSuccess = qSpaceChannelResponse.IsSuccess,
                Message = qSpaceChannelResponse.Message
            };
        }
        catch (Exception oEx)
        {
            // Any exception in the steps above is returned as a failed response instead of
            // propagating.
            return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetInspectMode.Response { IsSuccess = false, Message = oEx.InnerException?.Message ?? oEx.Message };
        }
    }
    
    /// <summary>
    /// Same flow for whether a qSpace allows deployments. After the existence and basic access
    /// checks, the impersonation channel's SetDeployments handler produces the result that is
    /// copied back.
    /// </summary>
    async Task<qSpaceManagement.SetDeployments.Response> handle_qSpaceManagement_SetDeployments(qSpaceManagement.SetDeployments.Request req, CancellationToken cancellationToken)
    {
        const string logScope = nameof(handle_qSpaceManagement_SetDeployments);
        try
        {
            var lighthouseFiber = Registry.SystemFiberMQ;

            var qSpaceId = req.qSpaceId;
            var allowDeployments = req.AllowDeployments;

            if (!Registry.QuantumSpaces.TryGetValue(qSpaceId, out QuantumSpaceInfo spaceInfo))
            {
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDeployments.Response
                {
                    IsSuccess = false,
                    Message = $"qSpace id:{qSpaceId} does not exist"
                };
            }

            // Check for user basic access
            if (!await HasBasicAccessAsync(user, qSpaceId))
            {
                return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDeployments.Response
                {
                    IsSuccess = false,
                    Message = $"Access Denied. You are not authorized to perform this operation"
                };
            }

            // Redirect request to the qSpace itself
            await using var iChan = await qSpaceChannel.CreateImpersonationChannel(spaceInfo, user);

            // A wrong response type throws here, and null is rejected just below. Both reach the
            // catch.
            var qSpaceChannelResponse = (API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetDeployments.Response)
                (
                    await iChan.handle_qSpace_Manage_SetDeployments(req, cancellationToken)
                );

            if (qSpaceChannelResponse == null)
            {
                throw new Exception("Null internal response");
            }

            return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDeployments.Response
            {
                IsSuccess = qSpaceChannelResponse.IsSuccess,
                Message = qSpaceChannelResponse.Message
            };
        }
        catch (Exception oEx)
        {
            // As in the other handlers, a failure is reported with the inner exception's message
            // when there is one.
            return new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDeployments.Response { IsSuccess = false, Message = oEx.InnerException?.Message ?? oEx.Message };
        }
    }
    
    
    #endregion
    #endregion
}
