/*
 * Routes each request that arrives on this channel to the handler for its message type and returns
 * that handler's response as the reply. RequestReceived tests the request against one long chain
 * of type checks, top to bottom, and the first type that matches decides which handler is awaited.
 * Every handler gets the request, cast to its exact type, and the cancellation token of the
 * incoming context. Only the GetSpaceInfo request is answered inline: it loads the space's row
 * from the master database and combines it with the channel's own qSpace object. A request that
 * matches no tested type, null included, reaches a debug assertion and gets a null reply.
 */
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Deploy;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel: CustomAsyncChannel
    {
        /// <summary>
        /// Returns the response object for the request, or null when no branch matches. Every
        /// branch returns at once, so at most one handler runs per request. The branches are plain
        /// `is` tests checked in order, so if a request's runtime type derived from two tested
        /// types it would go to the earlier check. Moving a check up or down can change routing
        /// only for types related by inheritance. Each await uses ConfigureAwait(false), so the
        /// code after it does not need to resume on a captured synchronization context.
        /// </summary>
        protected override async ValueTask<object?> RequestReceived(InProcessRequestInfo context, object request)
        {
            // The token is read once and the same token is handed to whichever handler runs, so
            // cancelling the request context reaches that handler. Logs Purge is the one branch
            // that also receives the whole context as an extra argument.
            var ct = context.CancellationToken;

            // Get qSpace Info
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.GetSpaceInfo.Request)
            {
                // dirty capture
                var qSpaceId = this.qSpaceId;

                // The lambda receives a db context from ExecuteQueryAsync and returns the first
                // QuantumSpaces row whose Id equals the local copy taken above, or null when there
                // is none. Because the lambda closes over the local rather than the field, EF Core
                // sends the id as a query parameter that holds the value read just before this
                // call. A later change to the field does not affect this query.
                var qspace = await Registry.DB_Master.ExecuteQueryAsync(async (db) =>
                    await db.QuantumSpaces.FirstOrDefaultAsync(q => q.Id == qSpaceId)).ConfigureAwait(false);

                // When no row exists for this id, the reply carries only IsSuccess = false, and
                // every other response field stays at its type's default. A caller has to check
                // IsSuccess before it reads Id, Name or the deployment fields.
                if (qspace == null)
                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.GetSpaceInfo.Response()
                    {
                        IsSuccess = false,
                    };

                // Id and Name are taken from the channel's qSpace object, while Type,
                // EnvironmentName, IsEnabled, IsVirtual and the deployment fields come from the
                // row just loaded. The nullable DeploymentId is folded to 0 with `??`: a row whose
                // DeploymentId is null is reported as DeploymentId = 0, and DeploymentVersion is
                // copied as it is.
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.GetSpaceInfo.Response()
                {
                    IsSuccess = true,
                    Id = this.qSpace.Id,
                    Name = this.qSpace.Name,
                    Type = qspace.Type,
                    EnvironmentName = qspace.EnvironmentName,
                    IsEnabled = qspace.IsEnabled,
                    IsVirtual = qspace.IsVirtual,

                    DeploymentId = qspace.DeploymentId ?? 0,
                    DeploymentVersion = qspace.DeploymentVersion
                };

            }

            // Get Hologram
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologram.Request)
                return await handle_qSpace_GetHologram(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologram.Request, ct).ConfigureAwait(false);

            // Deploy
            if (request is GetDeploymentInfoRequest)
                return await handle_qSpace_Deploy_GetDeploymentInfo(request as GetDeploymentInfoRequest, ct).ConfigureAwait(false);
            // GetDeploymentInfoRequest and ChannelOpenRequest are written by short name because
            // the Deploy namespace is imported at the top. Most other message types are fully
            // qualified because many of them share the short name Request and differ only by
            // namespace. The `as` cast that follows a successful `is` test cannot yield null, so
            // each handler receives a non-null request of its own type.
            if (request is ChannelOpenRequest)
                return await handle_qSpace_Deploy_ChannelOpenRequest(request as ChannelOpenRequest, ct).ConfigureAwait(false);

            // Kaleidoscope Tunnels
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenKaleidoscopeTunnel.Request)
                return await handle_qSpace_OpenKaleidoscopeTunnel(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenKaleidoscopeTunnel.Request, ct).ConfigureAwait(false);
            // OpenKaleidoscopeTunnel and OpenEntityTunnel are distinct request types with separate
            // handlers, so a tunnel request matches at most one of these two checks.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenEntityTunnel.Request)
                return await handle_qSpace_OpenEntityTunnel(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenEntityTunnel.Request, ct).ConfigureAwait(false);

            // GetEntities and GetServices are top-level qSpace messages. They are separate types
            // from the Service.List request further down, which is routed to its own handler,
            // handle_qSpace_Service_List.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.GetEntities.Request)
                return await handle_qSpace_GetEntities(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.GetEntities.Request, ct).ConfigureAwait(false);
            // GetServices is tested only after every earlier check has failed. Like every branch
            // here, its handler result is returned unchanged as the reply.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices.Request)
                return await handle_qSpace_GetServices(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices.Request, ct).ConfigureAwait(false);

            // Health Report
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHealthReport.Request)
                return await handle_qSpace_GetHealthReport(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHealthReport.Request, ct).ConfigureAwait(false);

            // Archives
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.List.Request)
                return await handle_qSpace_Archives_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.List.Request, ct).ConfigureAwait(false);
            // Archives.Delete shares the short name Request with the Delete messages for service
            // groups, incidents, incident filters, user data, alerts, logs, auth keys, roles,
            // jobs, IP filtering and users. Only the full namespace tells them apart; importing
            // two of these namespaces and writing just Request would make the reference ambiguous.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Delete.Request)
                return await handle_qSpace_Archives_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Delete.Request, ct).ConfigureAwait(false);
            // Download is the last archive check; an archive request of any other type falls
            // through to the later sections and, if nothing matches, to the assertion at the end.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Download.Request)
                return await handle_qSpace_Archives_Download(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Download.Request, ct).ConfigureAwait(false);

            // Service
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request)
                return await handle_qSpace_Service_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request, ct).ConfigureAwait(false);
            // Service.Restart and Manage.Restart are different types routed to different handlers,
            // handle_qSpace_Service_Restart here and handle_qSpace_Manage_Restart in the Manage
            // section.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Request)
                return await handle_qSpace_Service_Restart(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Request, ct).ConfigureAwait(false);
            // EnableDisable is a single request type with a single handler, so one message type
            // covers both states rather than two.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Request)
                return await handle_qSpace_Service_EnableDisable(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Request, ct).ConfigureAwait(false);
            // Service.GetServiceHealth is a separate type from the GetHealthReport request above
            // and goes to its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetServiceHealth.Request)
                return await handle_qSpace_Service_GetServiceHealth(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetServiceHealth.Request, ct).ConfigureAwait(false);
            // ListEndpoints and GetEndpointMetrics below are separate messages, each with its own
            // handler under the Service prefix.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints.Request)
                return await handle_qSpace_Service_ListEndpoints(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints.Request, ct).ConfigureAwait(false);
            // GetEndpointMetrics is the last check in the Service group; every service-level
            // message is tested before any service-group message.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics.Request)
                return await handle_qSpace_Service_GetEndpointMetrics(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics.Request, ct).ConfigureAwait(false);

            // Service Groups
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.List.Request)
                return await handle_qSpace_ServiceGroups_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.List.Request, ct).ConfigureAwait(false);
            // Get, and List above it, are separate message types in the ServiceGroups namespace,
            // each with its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Get.Request)
                return await handle_qSpace_ServiceGroups_Get(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Get.Request, ct).ConfigureAwait(false);
            // GetEntityGroups lives in the ServiceGroups namespace, so it is routed to a
            // ServiceGroups handler, not to the GetEntities handler above.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.GetEntityGroups.Request)
                return await handle_qSpace_ServiceGroups_GetEntityGroups(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.GetEntityGroups.Request, ct).ConfigureAwait(false);
            // Service groups use separate Create and Edit types, each with its own handler.
            // Incident filters, alerts, IP filtering and Manage jobs instead use one AddEdit type
            // and one handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Create.Request)
                return await handle_qSpace_ServiceGroups_Create(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Create.Request, ct).ConfigureAwait(false);
            // Edit is matched only by its exact ServiceGroups type; an Edit message from Roles,
            // Users or Manage is a different type and reaches its own branch further down.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Edit.Request)
                return await handle_qSpace_ServiceGroups_Edit(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Edit.Request, ct).ConfigureAwait(false);
            // ServiceGroups.Delete closes this section; every service-group message has been
            // tested before the incident checks begin.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Request)
                return await handle_qSpace_ServiceGroups_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Request, ct).ConfigureAwait(false);

            // Incidents
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Request)
                return await handle_qSpace_Incidents_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Request, ct).ConfigureAwait(false);
            // HasIncident is its own message type with its own handler, separate from the incident
            // listing request above.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Request)
                return await handle_qSpace_Incidents_HasIncident(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Request, ct).ConfigureAwait(false);
            // Incidents.Delete and Incidents.IncidentFilters.Delete are different types, so a
            // request to delete an incident never reaches the filter handler, and the reverse is
            // also true.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Request)
                return await handle_qSpace_Incidents_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Request, ct).ConfigureAwait(false);
            // InReview, Resolved and Archive are three separate request types, each routed to its
            // own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.InReview.Request)
                return await handle_qSpace_Incidents_InReview(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.InReview.Request, ct).ConfigureAwait(false);
            // Resolved is matched only by its exact type in the Incidents namespace.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Resolved.Request)
                return await handle_qSpace_Incidents_Resolved(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Resolved.Request, ct).ConfigureAwait(false);
            // Archive here is Incidents.Archive and is unrelated to the Archives namespace handled
            // in the earlier section.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Archive.Request)
                return await handle_qSpace_Incidents_Archive(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Archive.Request, ct).ConfigureAwait(false);
            // IncidentFilters is nested inside the Incidents namespace, and its handlers carry
            // both prefixes, as in handle_qSpace_Incidents_IncidentFilters_List.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Request)
                return await handle_qSpace_Incidents_IncidentFilters_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Request, ct).ConfigureAwait(false);
            // View returns one filter through its own handler; List above is a separate type.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View.Request)
                return await handle_qSpace_Incidents_IncidentFilters_View(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View.Request, ct).ConfigureAwait(false);
            // AddEdit is a single type and a single handler for incident filters.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit.Request)
                return await handle_qSpace_Incidents_IncidentFilters_AddEdit(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit.Request, ct).ConfigureAwait(false);
            // This is the last incident-filter check before the user generic data section.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Request)
                return await handle_qSpace_Incidents_IncidentFilters_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Request, ct).ConfigureAwait(false);

            // User Generic Data
            if (request is API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List.Request)
                return await handle_UserGenericData_List(request as API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List.Request, ct).ConfigureAwait(false);
            // The UserGenericData messages sit directly under SPChannelMessages, not under qSpace,
            // and their handler names have no qSpace prefix, yet this channel dispatches them like
            // every other request.
            if (request is API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get.Request)
                return await handle_UserGenericData_Get(request as API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get.Request, ct).ConfigureAwait(false);
            // AddUpdate is one type with one handler, used for user generic data in place of the
            // AddEdit name the other sections use.
            if (request is API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate.Request)
                return await handle_UserGenericData_AddUpdate(request as API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate.Request, ct).ConfigureAwait(false);
            // This is the last UserGenericData check; the alert checks that follow belong to the
            // qSpace.Manage namespace.
            if (request is API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Request)
                return await handle_UserGenericData_Delete(request as API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Request, ct).ConfigureAwait(false);

            // Alerts
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List.Request)
                return await handle_qSpace_Alerts_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List.Request, ct).ConfigureAwait(false);
            // The alert types live under qSpace.Manage.Alerts, but their handler names leave out
            // Manage: handle_qSpace_Alerts_View rather than handle_qSpace_Manage_Alerts_View.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Request)
                return await handle_qSpace_Alerts_View(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Request, ct).ConfigureAwait(false);
            // Alerts use a single AddEdit type and a single handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit.Request)
                return await handle_qSpace_Alerts_AddEdit(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit.Request, ct).ConfigureAwait(false);
            // Alerts.Delete is matched by its full namespace; the other Delete types in this
            // method do not match here.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete.Request)
                return await handle_qSpace_Alerts_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete.Request, ct).ConfigureAwait(false);

            // Logs
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Request)
                return await handle_qSpace_Logs_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Request, ct).ConfigureAwait(false);
            // ListRayEntries and ListOrphanRayEntries are distinct types with distinct handlers,
            // and both are separate from the Logs.List request above.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries.Request)
                return await handle_qSpace_Logs_ListRayEntries(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries.Request, ct).ConfigureAwait(false);
            // The orphan listing is matched only by its own type, so a ListRayEntries request
            // never reaches this branch.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListOrphanRayEntries.Request)
                return await handle_qSpace_Logs_ListOrphanRayEntries(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListOrphanRayEntries.Request, ct).ConfigureAwait(false);
            // Delete, DeleteBatch and DeleteOrphans are three separate log-deletion types, each
            // with its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Delete.Request)
                return await handle_qSpace_Logs_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Delete.Request, ct).ConfigureAwait(false);
            // DeleteBatch has its own type and handler, apart from the single Delete above.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Request)
                return await handle_qSpace_Logs_DeleteBatch(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Request, ct).ConfigureAwait(false);
            // DeleteOrphans is routed to its own handler, apart from both Delete and DeleteBatch.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans.Request)
                return await handle_qSpace_Logs_DeleteOrphans(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans.Request, ct).ConfigureAwait(false);
            // Logs.Purge is the one call that passes context as a third argument after the token,
            // so only this handler receives the whole request context. The Purge messages for
            // AppJobs and AppStateMachines further down receive just the token.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge.Request)
                return await handle_qSpace_Logs_Purge(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge.Request, ct, context).ConfigureAwait(false);
            // Logs.GetStatistics and Analytics.GetStatistics are different types that share the
            // short name Request, and each goes to its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.GetStatistics.Request)
                return await handle_qSpace_Logs_GetStatistics(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.GetStatistics.Request, ct).ConfigureAwait(false);
            // AutoCompleteSuggestions is a Logs message and is routed to a Logs handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.AutoCompleteSuggestions.Request)
                return await handle_qSpace_Logs_AutoCompleteSuggestions(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.AutoCompleteSuggestions.Request, ct).ConfigureAwait(false);
            // Logs.Save is the last log check; hologram and management messages follow.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Save.Request)
                return await handle_qSpace_Logs_Save(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Save.Request, ct).ConfigureAwait(false);

            // Hologram Service Files
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologramServiceFile.Request)
                return await handle_qSpace_GetHologramServiceFile(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologramServiceFile.Request, ct).ConfigureAwait(false);

            // Service Auth Keys
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.List.Request)
                return await handle_qSpace_Manage_ServiceAuthKey_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.List.Request, ct).ConfigureAwait(false);
            // ServiceAuthKey has Add and Delete but no Edit type here, so these three branches are
            // the only auth-key routes in this method.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add.Request)
                return await handle_qSpace_Manage_ServiceAuthKey_Add(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add.Request, ct).ConfigureAwait(false);
            // ServiceAuthKey.Delete is matched by its full namespace under qSpace.Manage.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Delete.Request)
                return await handle_qSpace_Manage_ServiceAuthKey_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Delete.Request, ct).ConfigureAwait(false);

            // GenerateMaintenanceCookieToken sits in the qSpace.Manage namespace but is tested
            // here, before the App section. Since no other checked type is related to it by name,
            // its position does not change which handler runs.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GenerateMaintenanceCookieToken.Request)
                return await handle_qSpace_Manage_GenerateMaintenanceCookieToken(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GenerateMaintenanceCookieToken.Request, ct).ConfigureAwait(false);

            // qSpace App Direct
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.GetWidgetData.Request)
                return await handle_qSpace_App_GetWidgetData(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.GetWidgetData.Request, ct).ConfigureAwait(false);

            // feature flags
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags.List.Request)
                return await handle_qSpace_App_AppFeatureFlags_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags.List.Request, ct).ConfigureAwait(false);
            // Feature flags have List and Edit types only; the Edit here is
            // App.AppFeatureFlags.Edit, not the Manage or Roles Edit types further down.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags.Edit.Request)
                return await handle_qSpace_App_AppFeatureFlags_Edit(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags.Edit.Request, ct).ConfigureAwait(false);

            // caches
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete.Request)
                return await handle_qSpace_App_AppCaches_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete.Request, ct).ConfigureAwait(false);
            // Within the caches section Delete is tested before List. The order does not matter
            // because the two types are distinct.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.List.Request)
                return await handle_qSpace_App_AppCaches_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.List.Request, ct).ConfigureAwait(false);
            // ListKeys is separate from List above and has its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Request)
                return await handle_qSpace_App_AppCaches_ListKeys(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Request, ct).ConfigureAwait(false);
            // GetEntry, DeleteEntry and AddEditEntry work at the entry level and are separate
            // types from the cache-level Delete and List above.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.GetEntry.Request)
                return await handle_qSpace_App_AppCaches_GetEntry(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.GetEntry.Request, ct).ConfigureAwait(false);
            // DeleteEntry is a different type from AppCaches.Delete and goes to
            // handle_qSpace_App_AppCaches_DeleteEntry.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.DeleteEntry.Request)
                return await handle_qSpace_App_AppCaches_DeleteEntry(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.DeleteEntry.Request, ct).ConfigureAwait(false);
            // AddEditEntry is a single type and a single handler for cache entries.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.AddEditEntry.Request)
                return await handle_qSpace_App_AppCaches_AddEditEntry(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.AddEditEntry.Request, ct).ConfigureAwait(false);

            // Jobs
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Request)
                return await handle_qSpace_App_AppJobs_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Request, ct).ConfigureAwait(false);
            // AppJobs has two listing messages, List and ListJobs, each with its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ListJobs.Request)
                return await handle_qSpace_App_AppJobs_ListJobs(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ListJobs.Request, ct).ConfigureAwait(false);
            // GetJobStates and GetJob below are separate requests, each routed to its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.GetJobStates.Request)
                return await handle_qSpace_App_AppJobs_GetJobStates(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.GetJobStates.Request, ct).ConfigureAwait(false);
            // GetJob is matched by its exact type only.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.GetJob.Request)
                return await handle_qSpace_App_AppJobs_GetJob(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.GetJob.Request, ct).ConfigureAwait(false);
            // AppJobs.Delete and AppJobs.DeleteJob are two distinct types, routed to
            // handle_qSpace_App_AppJobs_Delete and handle_qSpace_App_AppJobs_DeleteJob.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Request)
                return await handle_qSpace_App_AppJobs_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Request, ct).ConfigureAwait(false);
            // DeleteJob is tested after Delete; because they are unrelated types, swapping them
            // would not change routing.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.DeleteJob.Request)
                return await handle_qSpace_App_AppJobs_DeleteJob(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.DeleteJob.Request, ct).ConfigureAwait(false);
            // PauseContinue and DisableEnable are each one type with one handler, in the same
            // pattern as Service.EnableDisable.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.PauseContinue.Request)
                return await handle_qSpace_App_AppJobs_PauseContinue(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.PauseContinue.Request, ct).ConfigureAwait(false);
            // DisableEnable for AppJobs is a different type from the AppStateMachines
            // DisableEnable further down.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.DisableEnable.Request)
                return await handle_qSpace_App_AppJobs_DisableEnable(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.DisableEnable.Request, ct).ConfigureAwait(false);
            // CancelJob is its own type with its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.CancelJob.Request)
                return await handle_qSpace_App_AppJobs_CancelJob(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.CancelJob.Request, ct).ConfigureAwait(false);
            // AddEditJob is a single type and a single handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.AddEditJob.Request)
                return await handle_qSpace_App_AppJobs_AddEditJob(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.AddEditJob.Request, ct).ConfigureAwait(false);
            // ReRunJob is routed to its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ReRunJob.Request)
                return await handle_qSpace_App_AppJobs_ReRunJob(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ReRunJob.Request, ct).ConfigureAwait(false);
            // AppJobs.Purge receives only the token, unlike Logs.Purge above.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge.Request)
                return await handle_qSpace_App_AppJobs_Purge(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge.Request, ct).ConfigureAwait(false);

            // State Machines
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.List.Request)
                return await handle_qSpace_App_AppStateMachines_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.List.Request, ct).ConfigureAwait(false);
            // AppStateMachines mirrors the AppJobs layout: List and ListFSMs are separate listing
            // types.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Request)
                return await handle_qSpace_App_AppStateMachines_ListFSMs(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Request, ct).ConfigureAwait(false);
            // AppStateMachines.Delete and DeleteFSM further down are different types with
            // different handlers.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Request)
                return await handle_qSpace_App_AppStateMachines_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Request, ct).ConfigureAwait(false);
            // GetFSMStates and GetFSM are separate requests, each with its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates.Request)
                return await handle_qSpace_App_AppStateMachines_GetFSMStates(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates.Request, ct).ConfigureAwait(false);
            // GetFSM is matched by its exact type only.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM.Request)
                return await handle_qSpace_App_AppStateMachines_GetFSM(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM.Request, ct).ConfigureAwait(false);
            // These PauseContinue and DisableEnable types belong to AppStateMachines and never
            // match the AppJobs types of the same short name.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.PauseContinue.Request)
                return await handle_qSpace_App_AppStateMachines_PauseContinue(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.PauseContinue.Request, ct).ConfigureAwait(false);
            // DisableEnable here goes to the state-machine handler only.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Request)
                return await handle_qSpace_App_AppStateMachines_DisableEnable(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Request, ct).ConfigureAwait(false);
            // DeleteFSM is routed separately from AppStateMachines.Delete above.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Request)
                return await handle_qSpace_App_AppStateMachines_DeleteFSM(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Request, ct).ConfigureAwait(false);
            // CancelFSM has its own type and handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.CancelFSM.Request)
                return await handle_qSpace_App_AppStateMachines_CancelFSM(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.CancelFSM.Request, ct).ConfigureAwait(false);
            // AppStateMachines.Purge, like AppJobs.Purge, receives only the token.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge.Request)
                return await handle_qSpace_App_AppStateMachines_Purge(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge.Request, ct).ConfigureAwait(false);

            // Roles
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Request)
                return await handle_qSpace_Manage_Roles_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Request, ct).ConfigureAwait(false);
            // Roles use separate Add and Edit types with separate handlers, unlike the AddEdit
            // pattern.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Request)
                return await handle_qSpace_Manage_Roles_Add(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Request, ct).ConfigureAwait(false);
            // Roles.Edit is a different type from Manage.Edit further down.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Request)
                return await handle_qSpace_Manage_Roles_Edit(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Request, ct).ConfigureAwait(false);
            // Roles.Delete is the last role check.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Delete.Request)
                return await handle_qSpace_Manage_Roles_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Delete.Request, ct).ConfigureAwait(false);

            // Jobs
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.List.Request)
                return await handle_qSpace_Manage_Jobs_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.List.Request, ct).ConfigureAwait(false);
            // These Manage.Jobs types are different from the App.AppJobs types handled earlier and
            // are routed to handlers prefixed handle_qSpace_Manage_Jobs.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.View.Request)
                return await handle_qSpace_Manage_Jobs_View(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.View.Request, ct).ConfigureAwait(false);
            // Manage jobs use a single AddEdit type and a single handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.AddEdit.Request)
                return await handle_qSpace_Manage_Jobs_AddEdit(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.AddEdit.Request, ct).ConfigureAwait(false);
            // Manage.Jobs.Delete is matched by its full namespace only.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.Delete.Request)
                return await handle_qSpace_Manage_Jobs_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.Delete.Request, ct).ConfigureAwait(false);

            // IP Filtering
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.List.Request)
                return await handle_qSpace_Manage_IPFiltering_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.List.Request, ct).ConfigureAwait(false);
            // View returns one IP filtering entry through its own handler, separate from List.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.View.Request)
                return await handle_qSpace_Manage_IPFiltering_View(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.View.Request, ct).ConfigureAwait(false);
            // IP filtering uses a single AddEdit type and a single handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.AddEdit.Request)
                return await handle_qSpace_Manage_IPFiltering_AddEdit(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.AddEdit.Request, ct).ConfigureAwait(false);
            // IPFiltering.Delete is the last IP filtering check.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.Delete.Request)
                return await handle_qSpace_Manage_IPFiltering_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.Delete.Request, ct).ConfigureAwait(false);

            // Users
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.List.Request)
                return await handle_qSpace_Manage_Users_List(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.List.Request, ct).ConfigureAwait(false);
            // Users use separate Add and Edit types, as Roles do.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Add.Request)
                return await handle_qSpace_Manage_Users_Add(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Add.Request, ct).ConfigureAwait(false);
            // Users.Edit is distinct from the Roles.Edit and Manage.Edit types.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Edit.Request)
                return await handle_qSpace_Manage_Users_Edit(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Edit.Request, ct).ConfigureAwait(false);
            // Users.Delete is the last user check before the space-level Manage messages.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Delete.Request)
                return await handle_qSpace_Manage_Users_Delete(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Delete.Request, ct).ConfigureAwait(false);

            // Manage
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Edit.Request)
                return await handle_qSpace_Manage_Edit(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Edit.Request, ct).ConfigureAwait(false);
            // Manage.Restart is separate from Service.Restart above and goes to
            // handle_qSpace_Manage_Restart.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Restart.Request)
                return await handle_qSpace_Manage_Restart(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Restart.Request, ct).ConfigureAwait(false);
            // GetDomainBindings is a Manage message with its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GetDomainBindings.Request)
                return await handle_qSpace_Manage_GetDomainBindings(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GetDomainBindings.Request, ct).ConfigureAwait(false);
            // SetEnabled, SetMaintenance and SetDeployments are three distinct types, each with
            // its own handler.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetEnabled.Request)
                return await handle_qSpace_Manage_SetEnabled(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetEnabled.Request, ct).ConfigureAwait(false);
            // SetMaintenance is matched by its own type and is unrelated to
            // GenerateMaintenanceCookieToken above.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetMaintenance.Request)
                return await handle_qSpace_Manage_SetMaintenance(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetMaintenance.Request, ct).ConfigureAwait(false);
            // SetDeployments is the last Manage check before diagnostics.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetDeployments.Request)
                return await handle_qSpace_Manage_SetDeployments(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetDeployments.Request, ct).ConfigureAwait(false);

            // Diagnostics
            if (request is API.Internal.Lighthouse.SPChannelMessages.Diagnostics.CollectThreadStack.Request)
                return await handle_Diagnostics_CollectThreadStack(request as API.Internal.Lighthouse.SPChannelMessages.Diagnostics.CollectThreadStack.Request, ct).ConfigureAwait(false);

            // Analytics
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics.Request)
                return await handle_qSpace_Analytics_GetStatistics(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics.Request, ct).ConfigureAwait(false);

            // Configs
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider.Get.Request)
                return await handle_qSpace_Manage_Configs_SecretsProvider_Get(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider.Get.Request, ct).ConfigureAwait(false);
            // SecretsProvider has Get and Set types, each with its own handler under the
            // Manage.Configs prefix.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider.Set.Request)
                return await handle_qSpace_Manage_Configs_SecretsProvider_Set(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider.Set.Request, ct).ConfigureAwait(false);

            // MaLiOptions follows the same Get and Set layout as SecretsProvider, in the same
            // Configs namespace.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.MaLiOptions.Get.Request)
                return await handle_qSpace_Manage_Configs_MaLiOptions_Get(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.MaLiOptions.Get.Request, ct).ConfigureAwait(false);
            // MaLiOptions.Set is the last type tested; a request of any type not listed above
            // continues to the assertion below.
            if (request is API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.MaLiOptions.Set.Request)
                return await handle_qSpace_Manage_Configs_MaLiOptions_Set(request as API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.MaLiOptions.Set.Request, ct).ConfigureAwait(false);

            // This line is reached only when no check above matched. That includes a null request,
            // because `is` is false for null. The `?.` keeps the message from throwing on null,
            // and in that case the type name in the message is empty.
            Welbelio.DebugEx.Assert($"Unknown {nameof(request)} message received ({request?.GetType().FullName})");

            // An unmatched or null request gets a null reply. A new message type needs its own
            // check placed above this point, or it always ends up here.
            return null;
        }
    }
}
