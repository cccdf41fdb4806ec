/*
 * Four request handlers read and write per-qSpace configuration kept on the qSpace's QuantumSpaces
 * row: the secrets-provider settings and six anomaly-detector threshold/sensitivity pairs. Each
 * handler first requires the Edit management permission, even for reads. It then opens a master
 * database context and loads the row whose Id equals the channel's current qSpaceId. Get handlers
 * map columns into a response, and Set handlers copy request fields onto the row and save.
 * Exceptions never leave a handler; each one becomes a failed response. Only the anomaly-detector
 * write broadcasts the change afterwards.
 */
namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Base.Entities;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using API.Internal;
using API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Manage = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

internal sealed partial class qSpaceChannel : Welbelio.SPChannel.Channels.CustomAsyncChannel
{
   /// <summary>
   /// Returns the stored secrets-provider settings, turning the SecretNames JSON column back into a
   /// list of entries.
   /// </summary>
   public async Task<Manage.Configs.SecretsProvider.Get.Response> handle_qSpace_Manage_Configs_SecretsProvider_Get(Manage.Configs.SecretsProvider.Get.Request req, CancellationToken cancellationToken)
   {
      try
      {
         // The check runs before any database work. A denial throws PermissionDeniedException,
         // which the catch block turns into IsPermissionDenied = true.
         await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.Edit);
         // The query lambda below captures this local copy, so the id used in the lookup is the
         // value read at this point.
         long _qSpaceId = qSpaceId;

         // 'await using' disposes the context when the method exits, on the early-return and
         // exception paths as well.
         await using var db = Registry.DB_Master.GetDB();
         var c = await db.QuantumSpaces.FirstOrDefaultAsync(q => q.Id == _qSpaceId);
         // A missing row is a plain failure with IsPermissionDenied left false. The message takes
         // the name from the channel's qSpace, not from the database.
         if (c == null)
            return new Manage.Configs.SecretsProvider.Get.Response { IsSuccess = false, Message = $"qSpace '{qSpace.Name}' does not exist" };

         var r = new Manage.Configs.SecretsProvider.Get.Response
         {
            IsSuccess = true,
            SecretsProvider     = c.SecretsProvider,
            Region              = c.SecretsProvider_Region,
            KeyVault            = c.SecretsProvider_KeyVault,
            DiscoveryMethod     = c.SecretsProvider_DiscoveryMethod,
            Prefix              = c.SecretsProvider_Prefix,
            AutoPrefix          = c.SecretsProvider_AutoPrefix,
         };
         // A null column skips parsing and leaves SecretNames null rather than an empty list.
         // Parsing is called with throwOnError: false.
         r.SecretNames = c.SecretsProvider_SecretNamesJson != null ?
            c.SecretsProvider_SecretNamesJson.FromJSON<System.Collections.Generic.List<Manage.Configs.SecretsProvider.SecretNameEntry>>(
               throwOnError: false) :
            null;
         return r;
      }
      catch (Exception ex)
      {
         // Permission denials are an expected outcome and skip the debug assert, while anything
         // else is asserted. The inner exception's message is preferred when present.
         if (ex is not PermissionDeniedException)
            DebugEx.Assert(ex, "Unhandled exception");
         return new Manage.Configs.SecretsProvider.Get.Response
         {
            IsSuccess = false,
            IsPermissionDenied = ex is PermissionDeniedException,
            Message = ex.InnerException?.Message ?? ex.Message
         };
      }
   }

   /// <summary>
   /// Replaces the secrets-provider settings with the request's values. The Azure KeyVault name is
   /// validated before the row is loaded, so a rejected request writes nothing.
   /// </summary>
   public async Task<Manage.Configs.SecretsProvider.Set.Response> handle_qSpace_Manage_Configs_SecretsProvider_Set(Manage.Configs.SecretsProvider.Set.Request req, CancellationToken cancellationToken)
   {
      try
      {
         await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.Edit);
         long _qSpaceId = qSpaceId;

         await using var db = Registry.DB_Master.GetDB();

         // A whitespace-only name counts as missing. The thrown exception reaches the catch block,
         // which asserts it and returns this text as Message with IsSuccess false.
         if (req.SecretsProvider == SecretsProviders.Azure && string.IsNullOrWhiteSpace(req.KeyVault))
            throw new Exception("No KeyVault name specified for Azure KeyVault provider");
         
         var c = await db.QuantumSpaces.FirstOrDefaultAsync(q => q.Id == _qSpaceId);
         if (c == null)
            return new Manage.Configs.SecretsProvider.Set.Response { IsSuccess = false, Message = $"qSpace '{qSpace.Name}' does not exist" };

         // Every column is overwritten with whatever the request carries, so a request that leaves
         // a field unset replaces the stored value with that unset value.
         c.SecretsProvider = req.SecretsProvider;
         c.SecretsProvider_Region = req.Region;
         c.SecretsProvider_KeyVault = req.KeyVault;
         c.SecretsProvider_DiscoveryMethod = req.DiscoveryMethod;
         c.SecretsProvider_Prefix = req.Prefix;
         c.SecretsProvider_AutoPrefix = req.AutoPrefix;
         // A null SecretNames list stores a null column, which the Get handler then reports as
         // null SecretNames.
         c.SecretsProvider_SecretNamesJson = req.SecretNames?.ToJSON(false);
         // One save commits all seven columns together. If it throws, the catch block returns a
         // failure and the row keeps its previous values.
         await db.SaveChangesAsync();
         // Unlike the anomaly-detector Set handler, this one sends no broadcast after saving.
         return new Manage.Configs.SecretsProvider.Set.Response
         {
            IsSuccess = true
         };
      }
      catch (Exception ex)
      {
         if (ex is not PermissionDeniedException)
            DebugEx.Assert(ex, "Unhandled exception");
         return new Manage.Configs.SecretsProvider.Set.Response
         {
            IsSuccess = false,
            IsPermissionDenied = ex is PermissionDeniedException,
            Message = ex.InnerException?.Message ?? ex.Message
         };
      }
   }

   /// <summary>
   /// Returns the six anomaly-detector pairs stored for the qSpace: request count, request
   /// duration, and status-code groups 000, 2xx, 4xx and 5xx.
   /// </summary>
   public async Task<Manage.Configs.MaLiOptions.Get.Response> handle_qSpace_Manage_Configs_MaLiOptions_Get(Manage.Configs.MaLiOptions.Get.Request req, CancellationToken cancellationToken)
   {
      try
      {
         // Reading these options needs the same Edit permission that writing them does.
         await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.Edit);
         long _qSpaceId = qSpaceId;

         await using var db = Registry.DB_Master.GetDB();
         var c = await db.QuantumSpaces.FirstOrDefaultAsync(q => q.Id == _qSpaceId);
         if (c == null)
            return new Manage.Configs.MaLiOptions.Get.Response { IsSuccess = false, Message = $"qSpace '{qSpace.Name}' does not exist" };

         return new Manage.Configs.MaLiOptions.Get.Response
         {
            IsSuccess = true,
            
            MaLi_AnomalyDetector_RequestCount_Threshold = c.MaLi_AnomalyDetector_RequestCount_Threshold,
            MaLi_AnomalyDetector_RequestCount_Sensitivity = c.MaLi_AnomalyDetector_RequestCount_Sensitivity,

            MaLi_AnomalyDetector_RequestDuration_Threshold = c.MaLi_AnomalyDetector_RequestDuration_Threshold,
            MaLi_AnomalyDetector_RequestDuration_Sensitivity = c.MaLi_AnomalyDetector_RequestDuration_Sensitivity,

            MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = c.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold,
            MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = c.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity,

            MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = c.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold,
            MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = c.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity,

            MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = c.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold,
            MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = c.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity,

            MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = c.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold,
            MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = c.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity,
         };
      }
      catch (Exception ex)
      {
         if (ex is not PermissionDeniedException)
            DebugEx.Assert(ex, "Unhandled exception");
         return new Manage.Configs.MaLiOptions.Get.Response
         {
            IsSuccess = false,
            IsPermissionDenied = ex is PermissionDeniedException,
            Message = ex.InnerException?.Message ?? ex.Message
         };
      }
   }

   /// <summary>
   /// Overwrites all twelve anomaly-detector columns from the request, saves them, then broadcasts
   /// a qSpace update.
   /// </summary>
   public async Task<Manage.Configs.MaLiOptions.Set.Response> handle_qSpace_Manage_Configs_MaLiOptions_Set(Manage.Configs.MaLiOptions.Set.Request req, CancellationToken cancellationToken)
   {
      try
      {
         await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.Edit);
         long _qSpaceId = qSpaceId;

         await using var db = Registry.DB_Master.GetDB();
         var c = await db.QuantumSpaces.FirstOrDefaultAsync(q => q.Id == _qSpaceId);
         if (c == null)
            return new Manage.Configs.MaLiOptions.Set.Response { IsSuccess = false, Message = $"qSpace '{qSpace.Name}' does not exist" };

         // Each threshold and sensitivity is copied unconditionally, so the request must carry the
         // full set. Omitted values overwrite the stored ones.
         c.MaLi_AnomalyDetector_RequestCount_Threshold = req.MaLi_AnomalyDetector_RequestCount_Threshold;
         c.MaLi_AnomalyDetector_RequestCount_Sensitivity = req.MaLi_AnomalyDetector_RequestCount_Sensitivity;
         c.MaLi_AnomalyDetector_RequestDuration_Threshold = req.MaLi_AnomalyDetector_RequestDuration_Threshold;
         c.MaLi_AnomalyDetector_RequestDuration_Sensitivity = req.MaLi_AnomalyDetector_RequestDuration_Sensitivity;
         c.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = req.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold;
         c.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = req.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity;
         c.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = req.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold;
         c.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = req.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity;
         c.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = req.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold;
         c.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = req.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity;
         c.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = req.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold;
         c.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = req.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity;
         // The save comes before the broadcast. If it throws, the outer catch returns a failure
         // and no broadcast is attempted.
         await db.SaveChangesAsync();

         // The broadcast has its own try block, so a failure there is only asserted. The handler
         // still reports success, because the new values are already committed.
         try
         {
            // This passes the channel's qSpaceId member directly rather than the local copy taken
            // above.
            await global::Welbelio.Glow.Lighthouse.Helpers.BroadcastQspaceUpdate(qSpaceId);
         }
         catch (Exception ex)
         {
            DebugEx.Assert(ex, false);
         }

         return new Manage.Configs.MaLiOptions.Set.Response
         {
            IsSuccess = true
         };
      }
      catch (Exception ex)
      {
         // The failure response has the same shape as in the other handlers. IsPermissionDenied is
         // set only for PermissionDeniedException, and Message prefers the inner exception's text.
         if (ex is not PermissionDeniedException)
            DebugEx.Assert(ex, "Unhandled exception");
         return new Manage.Configs.MaLiOptions.Set.Response
         {
            IsSuccess = false,
            IsPermissionDenied = ex is PermissionDeniedException,
            Message = ex.InnerException?.Message ?? ex.Message
         };
      }
   }
}
