/*
 * Opens and closes one Lighthouse connection for the client. Connect gathers the device ID, push
 * token and an auto-link setting from platform services, picks SSL or RSA_AES from the descriptor,
 * and passes them to LighthouseConnectionHelper. The resulting Connection lives in a shared field
 * that IsConnected reads and DisconnectAsync clears.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze;
using Welbelio.Glow.Base.GUI;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Messages;
using Welbelio.SPChannel.Transport.Sockets;
using SecurityModes = Welbelio.SPChannel.Transport.Sockets.SecurityModes;

namespace Welbelio.Glow.Blaze.Transports;

public class SPChannelConnection : ITransport {
	private readonly IPlatformServices platformServices;
	private readonly ICloudAccountService cloudAccountService;
	private readonly ICloudChallengeAnswerProvider? cloudChallengeProvider;

	private Connection? client;

	public bool IsConnected => client?.IsOpen ?? false;

	public SPChannelConnection(IPlatformServices platformServices, ICloudAccountService cloudAccountService) {
		this.platformServices = platformServices;
		this.cloudAccountService = cloudAccountService;
		// Holds null unless the account service also implements the challenge-answer interface;
		// the helper then receives null.
		cloudChallengeProvider = cloudAccountService as ICloudChallengeAnswerProvider;
	}

	public async Task<Connection?> Connect(ConnectionDescriptor desc, string passHash, string? notificationChannelToken, CancellationToken cancellationToken, Action<string>? progressCB = null) {
		Guid devId = platformServices.DeviceId;
		string firebasetoken = platformServices.FirebaseToken;
		bool useAuthAgent = desc.UseAuthAgent;
		// A missing setting counts as false, so the cloud username is withheld unless auto-linking
		// is switched on.
		bool autoLinkAccount = await platformServices.ReadConfigurationBool("auto_link_account") ?? false;

		SecurityModes securityMode = desc.UseSSL ? SecurityModes.SSL : SecurityModes.RSA_AES;

		AsyncRef<string> errorMessage = new AsyncRef<string>();

		// An explicit passHash takes priority over the hash stored in the descriptor.
		client = await LighthouseConnectionHelper.StartLighthouseConnection(
			desc.Hostname, desc.Port, securityMode,
			desc.Username, passHash ?? desc.PasswordHash, false,
			desc.ServerPublicKey, desc.UseCloudAuth,
			cancellationToken, errorMessage, null,
			devId, notificationChannelToken, firebasetoken,
			cloudAccountService.UserId,
			autoLinkAccount ? cloudAccountService.Username : null,
			desc.IsCloudSynced, cloudChallengeProvider,
			LogLevel.Debug);

		// Failure becomes an exception carrying the helper's error text, so callers only ever
		// receive a non-null connection.
		if (client == null) {
			throw new Exception("Could not connect to Lighthouse!" + Environment.NewLine + errorMessage.Value);
		}

		return client;
	}

	public async Task DisconnectAsync() {
		// Atomically detaching the client means concurrent disconnects close it at most once.
		var old_client = Interlocked.Exchange(ref client, null);
		if (old_client != null) {
			// Each step is capped at five seconds and its errors ignored, so disposal still runs
			// after a failed close.
			try { await old_client.Close("User disconnection request").TimeoutAfter(TimespanEx.Seconds_5); } catch { }
			try { await old_client.DisposeAsync().TimeoutAfter(TimespanEx.Seconds_5); } catch { }
		}
	}
}
