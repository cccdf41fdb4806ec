/*
 * Routes each request that arrives on a user's main channel to its handler. RequestHandler
 * receives the request as an untyped object, tests it against each known request message type from
 * top to bottom with pattern matching, and awaits the handle_ method for the first type that
 * matches, returning that handler's result as the reply. A request that matches no branch ends in
 * a debug assertion and a null reply. The class holds the connected user and, when built with the
 * three-argument constructor, that user's device and channel plus a worker bound to
 * aliveMonitorPeriodicWorkEntry.
 */
using System.Diagnostics.CodeAnalysis;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Account;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Audit;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.AuthKey;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

#pragma warning disable S6608 // Prefer indexing instead of "Enumerable" methods on types implementing "IList"
#pragma warning disable S3267 // Loops should be simplified with "LINQ" expressions

internal sealed partial class mainChannel : IDisposable
{

    /// <summary>
    /// Set by both constructors, and both throw ArgumentNullException before storing a null, so it
    /// is non-null on every constructed instance.
    /// </summary>
    public readonly User user;
    /// <summary>
    /// Assigned only by the three-argument constructor; the user-only constructor leaves it at its
    /// default value even though the declared type is non-nullable.
    /// </summary>
    public readonly UserDevice userDevice;
    /// <summary>
    /// Holds the ParallelAsyncChannel passed to the three-argument constructor; as with userDevice,
    /// the user-only constructor never assigns it.
    /// </summary>
    private readonly ParallelAsyncChannel _mainChannel;
    /// <summary>
    /// Nullable because only the three-argument constructor creates a worker; after the user-only
    /// constructor it stays null.
    /// </summary>
    private PeriodicWorker? aliveMonitorPeriodicWorker;

    /// <summary>
    /// Validates each argument with a throw expression, so a null argument fails the whole
    /// construction with an ArgumentNullException carrying that parameter's name.
    /// </summary>
    public mainChannel(User user, UserDevice userDevice, ParallelAsyncChannel mainChannel)
    {
        this.user = user ?? throw new ArgumentNullException(nameof(user));
        this.userDevice = userDevice ?? throw new ArgumentNullException(nameof(userDevice));
        this._mainChannel = mainChannel ?? throw new ArgumentNullException(nameof(mainChannel));

        // Created only after all three null checks have passed, so a rejected argument set never
        // leaves a worker bound to aliveMonitorPeriodicWorkEntry behind; the second argument gives
        // it a ten-second interval.
        this.aliveMonitorPeriodicWorker = new PeriodicWorker(aliveMonitorPeriodicWorkEntry, TimespanEx.FromSeconds(10), true, null);
    }

    /// <summary>
    /// Lighter constructor that stores only the user: no device, no channel and no alive-monitor
    /// worker are set up, so code relying on those fields must not assume they exist on instances
    /// built this way.
    /// </summary>
    public mainChannel(User user)
    {
        this.user = user ?? throw new ArgumentNullException(nameof(user));
    }

    /// <summary>
    /// Dispatches one request by its runtime type. Each `is` test fails for a null request and for
    /// any type not listed, and the first matching branch returns, so the order only matters if one
    /// object could satisfy two patterns. Every handler is awaited with ConfigureAwait(false), so
    /// the continuation does not resume on a captured context. The Connection parameter is not
    /// passed to any handler here; Channel reaches only the two qSpace channel and tunnel handlers.
    /// </summary>
    [SuppressMessage("Major Code Smell", "S3358:Ternary operators should not be nested", Justification = "<Pending>")]
    public async ValueTask<object?> RequestHandler(SPChannel.IConnection Connection, CommonRPCChannel Channel, object? _req, CancellationToken cancellationToken)
    {
        // Tested first, so a LighthouseInfo request is resolved with a single type test; it
        // receives the token but neither Connection nor Channel.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.LighthouseInfo.Request lighthouseInfoRequest) return await handle_LighthouseInfo(lighthouseInfoRequest, cancellationToken).ConfigureAwait(false);

        // Fiber / QuantumSpace / Entity management and queries
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel.Request qSpaceOpenChannelRequest) return await handle_qSpace_OpenChannel(Channel, qSpaceOpenChannelRequest, cancellationToken).ConfigureAwait(false);
        // Like the OpenChannel branch above it, this one hands the calling Channel to its handler;
        // they are the only branches that do, so a new handler needing the channel has to take it
        // as a parameter in the same way.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenEntityTunnel.Request qSpaceOpenEntityTunnelRequest) return await handle_qSpace_OpenEntityTunnel(Channel, qSpaceOpenEntityTunnelRequest, cancellationToken).ConfigureAwait(false);
        // The List and GetInfo handlers are called without the cancellation token, so cancelling
        // the caller's token cannot reach them through this method; the other qSpaceManagement
        // handlers that follow do receive it.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Request qSpaceManagement_ListRequest) return await handle_qSpaceManagement_List(qSpaceManagement_ListRequest).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo.Request qSpaceManagement_GetInfoRequest) return await handle_qSpaceManagement_GetInfo(qSpaceManagement_GetInfoRequest).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Delete.Request qSpaceManagement_DeleteRequest) return await handle_qSpaceManagement_Delete(qSpaceManagement_DeleteRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Restart.Request qSpaceManagement_RestartRequest) return await handle_qSpaceManagement_Restart(qSpaceManagement_RestartRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Create.Request qSpaceManagement_CreateRequest) return await handle_qSpaceManagement_Create(qSpaceManagement_CreateRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Edit.Request qSpaceManagement_EditRequest) return await handle_qSpaceManagement_Edit(qSpaceManagement_EditRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDefault.Request qSpaceManagement_SetDefaultRequest) return await handle_qSpaceManagement_SetDefault(qSpaceManagement_SetDefaultRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetEnabled.Request qSpaceManagement_SetEnabledRequest) return await handle_qSpaceManagement_SetEnabled(qSpaceManagement_SetEnabledRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetMaintenance.Request qSpaceManagement_SetMaintenanceRequest) return await handle_qSpaceManagement_SetMaintenance(qSpaceManagement_SetMaintenanceRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetInspectMode.Request qSpaceManagement_SetInspectModeRequest) return await handle_qSpaceManagement_SetInspectMode(qSpaceManagement_SetInspectModeRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDeployments.Request qSpaceManagement_SetDeploymentsRequest) return await handle_qSpaceManagement_SetDeployments(qSpaceManagement_SetDeploymentsRequest, cancellationToken).ConfigureAwait(false);
        // TransferBindings is also called without the cancellation token, unlike the management
        // branches before it.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Request qSpaceManagement_TransferBindingsRequest) return await handle_qSpaceManagement_TransferBindings(qSpaceManagement_TransferBindingsRequest).ConfigureAwait(false);

        // User Management
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.GetUserInfo.Request userManagement_GetUserInfoRequest) return await handle_userManagement_GetUserInfo(userManagement_GetUserInfoRequest, cancellationToken).ConfigureAwait(false);
        // Every branch in this user-management block forwards the request and cancellation token
        // and nothing else, so the handlers work only from the request object, the token and the
        // instance's own state.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List.Request userManagement_ListRequest) return await handle_userManagement_List(userManagement_ListRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Create.Request userManagement_CreateRequest) return await handle_userManagement_Create(userManagement_CreateRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Update.Request userManagement_UpdateRequest) return await handle_userManagement_Update(userManagement_UpdateRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.EnableDisable.Request userManagement_EnableDisableRequest) return await handle_userManagement_EnableDisable(userManagement_EnableDisableRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ResetPassword.Request userManagement_ResetPasswordRequest) return await handle_userManagement_ResetPassword(userManagement_ResetPasswordRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Delete.Request userManagement_DeleteRequest) return await handle_userManagement_Delete(userManagement_DeleteRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ListRoles.Request userManagement_ListRolesRequest) return await handle_userManagement_ListRoles(userManagement_ListRolesRequest, cancellationToken).ConfigureAwait(false);
        // Auth-key, device, certificate, audit, account and cloud-account requests are told apart
        // by their full type names, which share short names such as List, Delete and Update; each
        // test must keep its fully qualified type so that, for example, Device.Delete is not
        // confused with UserManagement.Delete.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.AuthKey.Add.Request userManagement_AuthKey_AddRequest) return await handle_userManagement_AuthKey_Add(userManagement_AuthKey_AddRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.AuthKey.Delete.Request userManagement_AuthKey_DeleteRequest) return await handle_userManagement_AuthKey_Delete(userManagement_AuthKey_DeleteRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.List.Request userManagement_Device_ListRequest) return await handle_userManagement_Device_List(userManagement_Device_ListRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.EnableDisable.Request userManagement_Device_EnableDisableRequest) return await handle_userManagement_Device_EnableDisable(userManagement_Device_EnableDisableRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.Update.Request userManagement_Device_UpdateRequest) return await handle_userManagement_Device_Update(userManagement_Device_UpdateRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.Delete.Request userManagement_Device_DeleteRequest) return await handle_userManagement_Device_Delete(userManagement_Device_DeleteRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.AddEdit.Request userManagement_Certificate_AddEditRequest) return await handle_userManagement_Certificates_AddEdit(userManagement_Certificate_AddEditRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Delete.Request userManagement_Certificates_DeleteRequest) return await handle_userManagement_Certificates_Delete(userManagement_Certificates_DeleteRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Request userManagement_Certificates_ListRequest) return await handle_userManagement_Certificates_List(userManagement_Certificates_ListRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Get.Request userManagement_Certificates_GetRequest) return await handle_userManagement_Certificates_Get(userManagement_Certificates_GetRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Audit.UserLogins.Request userManagement_Audit_UserLoginsRequest) return await handle_userManagement_Audit_UserLogins(userManagement_Audit_UserLoginsRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Account.Info.Request userManagement_Account_InfoRequest) return await handle_userManagement_Account_Info(userManagement_Account_InfoRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.UnlinkCloudAccount.Request userManagement_UnlinkCloudAccountRequest) return await handle_userManagement_UnlinkCloudAccount(userManagement_UnlinkCloudAccountRequest, cancellationToken).ConfigureAwait(false);

        // Entities
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities.Request Entities_GetEntitiesRequest) return await handle_Entities_GetEntities(Entities_GetEntitiesRequest, cancellationToken).ConfigureAwait(false);
        // These two request types come from the Monitoring.Entities namespace but are routed
        // inside the entity block; grouping has no effect on matching because each test checks one
        // distinct type.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetEntitiesHealth.Request Entities_GetEntitiesHealthRequest) return await handle_Monitoring_Entities_GetEntitiesHealth(Entities_GetEntitiesHealthRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetConnectivityInfo.Request Entities_GetConnectivityInfoRequest) return await handle_Monitoring_Entities_GetConnectivityInfo(Entities_GetConnectivityInfoRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.RestartEntity.Request Entities_RestartEntityRequest) return await handle_Entities_RestartEntity(Entities_RestartEntityRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.ForgetEntity.Request Entities_ForgetEntityRequest) return await handle_Entities_ForgetEntity(Entities_ForgetEntityRequest, cancellationToken).ConfigureAwait(false);

        // Entity Groups
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.List.Request EntityGroups_ListRequest) return await handle_EntityGroups_List(EntityGroups_ListRequest, cancellationToken).ConfigureAwait(false);
        // Create, Edit and Delete for entity groups each map to a handler of the matching name and
        // receive the cancellation token.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.Create.Request EntityGroups_CreateRequest) return await handle_EntityGroups_Create(EntityGroups_CreateRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.Edit.Request EntityGroups_EditRequest) return await handle_EntityGroups_Edit(EntityGroups_EditRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.Delete.Request EntityGroups_DeleteRequest) return await handle_EntityGroups_Delete(EntityGroups_DeleteRequest, cancellationToken).ConfigureAwait(false);

        // Monitoring
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHealth.Request Monitoring_QuantumSpace_GetHealthRequest) return await handle_Monitoring_QuantumSpace_GetHealth(Monitoring_QuantumSpace_GetHealthRequest, cancellationToken).ConfigureAwait(false);
        // HUD and log-graph requests for a quantum space follow the health request; all three
        // forward the token.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHUD.Request Monitoring_QuantumSpace_GetHUDRequest) return await handle_Monitoring_QuantumSpace_GetHUD(Monitoring_QuantumSpace_GetHUDRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetLogGraph.Request Monitoring_QuantumSpace_GetLogGraphRequest) return await handle_Monitoring_QuantumSpace_GetLogGraph(Monitoring_QuantumSpace_GetLogGraphRequest, cancellationToken).ConfigureAwait(false);

        // Timeline
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline.GetEvents.Request Timeline_GetEventsRequest) return await handle_Timeline_GetEvents(Timeline_GetEventsRequest, cancellationToken).ConfigureAwait(false);

        // Incidents
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Request Incidents_ListRequest) return await handle_Incidents_List(Incidents_ListRequest, cancellationToken).ConfigureAwait(false);
        // The incident branches cover listing, a presence check, deletion and the review, resolved
        // and archive state requests, followed by the four incident-filter requests below.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Request Incidents_HasIncidentRequest) return await handle_Incidents_HasIncident(Incidents_HasIncidentRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Request Incidents_DeleteRequest) return await handle_Incidents_Delete(Incidents_DeleteRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.InReview.Request Incidents_InReviewRequest) return await handle_Incidents_InReview(Incidents_InReviewRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Resolved.Request Incidents_ResolvedRequest) return await handle_Incidents_Resolved(Incidents_ResolvedRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Archive.Request Incidents_ArchiveRequest) return await handle_Incidents_Archive(Incidents_ArchiveRequest, cancellationToken).ConfigureAwait(false);
        // Incident filters use the same List, View, AddEdit and Delete pattern that the alert
        // requests use a few branches further down.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Request Incidents_IncidentFilters_ListRequest) return await handle_Incidents_IncidentFilters_List(Incidents_IncidentFilters_ListRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View.Request Incidents_IncidentFilters_ViewRequest) return await handle_Incidents_IncidentFilters_View(Incidents_IncidentFilters_ViewRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit.Request Incidents_IncidentFilters_AddEditRequest) return await handle_Incidents_IncidentFilters_AddEdit(Incidents_IncidentFilters_AddEditRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Request Incidents_IncidentFilters_DeleteRequest) return await handle_Incidents_IncidentFilters_Delete(Incidents_IncidentFilters_DeleteRequest, cancellationToken).ConfigureAwait(false);

        // qSpace Manage
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List.Request Alerts_ListRequest) return await handle_Alerts_List(Alerts_ListRequest, cancellationToken).ConfigureAwait(false);
        // View and AddEdit for alerts take their request type from the qSpace.Manage.Alerts
        // namespace, which is also imported at the top of the file.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Request Alerts_ViewRequest) return await handle_Alerts_View(Alerts_ViewRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit.Request Alerts_AddEditRequest) return await handle_Alerts_AddEdit(Alerts_AddEditRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete.Request Alerts_DeleteRequest) return await handle_Alerts_Delete(Alerts_DeleteRequest, cancellationToken).ConfigureAwait(false);

        // Configure - Security
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Get.Request Configure_Security_GetRequest) return await handle_Configure_Security_Get(Configure_Security_GetRequest, cancellationToken).ConfigureAwait(false);
        // Each configuration area in the blocks that follow is a Get and Update pair; both
        // branches forward the cancellation token.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Update.Request Configure_Security_UpdateRequest) return await handle_Configure_Security_Update(Configure_Security_UpdateRequest, cancellationToken).ConfigureAwait(false);

        // Configure - WebUI Access
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.WebUI.Get.Request Configure_WebUI_GetRequest) return await handle_Configure_WebUI_Get(Configure_WebUI_GetRequest, cancellationToken).ConfigureAwait(false);
        // The WebUI Get and Update requests form the same two-branch pair as the security settings
        // above.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.WebUI.Update.Request Configure_WebUI_UpdateRequest) return await handle_Configure_WebUI_Update(Configure_WebUI_UpdateRequest, cancellationToken).ConfigureAwait(false);

        // Configure - MaLi relay
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.MaLi.Get.Request Configure_MaLi_GetRequest) return await handle_Configure_MaLi_Get(Configure_MaLi_GetRequest, cancellationToken).ConfigureAwait(false);
        // MaLi relay settings follow the same Get and Update pairing.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.MaLi.Update.Request Configure_MaLi_UpdateRequest) return await handle_Configure_MaLi_Update(Configure_MaLi_UpdateRequest, cancellationToken).ConfigureAwait(false);

        // Configure - General
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.General.Get.Request Configure_General_GetRequest) return await handle_Configure_General_Get(Configure_General_GetRequest, cancellationToken).ConfigureAwait(false);
        // General settings use the same pairing, with each request type matched by its fully
        // qualified name.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.General.Update.Request Configure_General_UpdateRequest) return await handle_Configure_General_Update(Configure_General_UpdateRequest, cancellationToken).ConfigureAwait(false);

        // Configure - Email
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Email.Get.Request Configure_Email_GetRequest) return await handle_Configure_Email_Get(Configure_Email_GetRequest, cancellationToken).ConfigureAwait(false);
        // Email settings use the same Get and Update pairing.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Email.Update.Request Configure_Email_UpdateRequest) return await handle_Configure_Email_Update(Configure_Email_UpdateRequest, cancellationToken).ConfigureAwait(false);

        // Configure - Blocked Entity Auth-Keys
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.Get.Request Configure_BlockedEntityAuthKeys_GetRequest) return await handle_Configure_BlockedEntityAuthKeys_Get(Configure_BlockedEntityAuthKeys_GetRequest, cancellationToken).ConfigureAwait(false);
        // The update branch for blocked entity auth-keys mirrors the Get branch above it.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.Update.Request Configure_BlockedEntityAuthKeys_UpdateRequest) return await handle_Configure_BlockedEntityAuthKeys_Update(Configure_BlockedEntityAuthKeys_UpdateRequest, cancellationToken).ConfigureAwait(false);


        // Others
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetAcmeTOS.Request Others_GetAcmeTOSRequest) return await handle_Others_GetAcmeTOS(Others_GetAcmeTOSRequest, cancellationToken).ConfigureAwait(false);
        // Certificate-details requests are routed here among the Others types, apart from the
        // user-management certificate requests, because they are a distinct type.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetCertificateDetails.Request Others_GetCertificateDetailsRequest) return await handle_Others_GetCertificateDetails(Others_GetCertificateDetailsRequest, cancellationToken).ConfigureAwait(false);

        // User Generic Data
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List.Request UserGenericData_ListRequest) return await handle_UserGenericData_List(UserGenericData_ListRequest, cancellationToken).ConfigureAwait(false);
        // Tests are evaluated top to bottom, so a request cost grows with its position: a
        // CompactMemory request, the last branch, fails 81 type tests before it matches, and an
        // unknown request fails all 82.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get.Request UserGenericData_GetRequest) return await handle_UserGenericData_Get(UserGenericData_GetRequest, cancellationToken).ConfigureAwait(false);
        // AddUpdate and Delete complete the generic-data group; every branch in it receives the
        // cancellation token.
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate.Request UserGenericData_AddUpdateRequest) return await handle_UserGenericData_AddUpdate(UserGenericData_AddUpdateRequest, cancellationToken).ConfigureAwait(false);
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Request UserGenericData_DeleteRequest) return await handle_UserGenericData_Delete(UserGenericData_DeleteRequest, cancellationToken).ConfigureAwait(false);


        // Befriended API
        if (_req is Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.System.CompactMemory.Request System_CompactMemoryRequest) return await handle_System_CompactMemory_Delete(System_CompactMemoryRequest, cancellationToken).ConfigureAwait(false);

        // Reached when no branch matched, including for a null request; there the null-conditional
        // call yields null and the message shows an empty type name between the parentheses.
        Welbelio.DebugEx.Assert($"Unknown request message received ({_req?.GetType().FullName})");
        // The caller receives null as the reply whenever the request type was not recognised.
        return null!;
    }
}
