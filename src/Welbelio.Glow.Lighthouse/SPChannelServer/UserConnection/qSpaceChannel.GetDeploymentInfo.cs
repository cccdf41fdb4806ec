/*
 * Answers a deployment-info request for this channel's space. It collects the file hashes its
 * hologram references and keeps only those whose ".dat" file exists in the deployment files
 * directory. It returns them with the server version and the deployment id. Any exception becomes
 * an unsuccessful response, with permission denials flagged separately.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.Data.Common;
using System.Dynamic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Channels;
using System.Threading.Tasks;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Database;
using Welbelio.ExpressionParser;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Deploy;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.SDK.Photons;
using Welbelio.Services.Glow.Report.v1.API;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
	#region Deploy
	private async Task<GetDeploymentInfoResponse> handle_qSpace_Deploy_GetDeploymentInfo(GetDeploymentInfoRequest req, CancellationToken cancellationToken)
	{
		try
		{
			string filesDir = Registry.GetDirectory_DeploymentFiles(qSpaceId);
			// Copied to a local so the null check and every later read use one captured value.
			QuantumSpaceInfo? qSpace = this.qSpace;
			if (qSpace == null)
				return new GetDeploymentInfoResponse { IsSuccess = false, Message = "Could not get qSpace" };

			// With no hologram this stays null, and the response carries null instead of an empty
			// set.
			var DeployedFiles = qSpace.Hologram?.CollectAllFileHashes();
			// A hash such as "ab12" is kept only if filesDir/ab12.dat exists on disk.
			DeployedFiles?.RemoveWhere(fhash => !File.Exists(Path.Combine(filesDir, fhash + ".dat")));

			// A missing deployment id is sent as the type's default value.
			return new GetDeploymentInfoResponse { IsSuccess = true, LighthouseVersion = Registry.Version, DeploymentId = qSpace.DeploymentId ?? default, DeployedFiles = DeployedFiles };
		}
		catch (Exception ex)
		{
			// Only exceptions other than permission denials reach the debug assert.
			if (ex is not PermissionDeniedException)
				DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_GetHologram");
			// The inner exception's message is preferred when one exists.
			return new GetDeploymentInfoResponse { IsSuccess = false, IsPermissionDenied = ex is PermissionDeniedException, Message = ex.InnerException?.Message ?? ex.Message };
		}
	}
	#endregion
}
