/*
 * Gathers the Lighthouse-side operations that other code calls directly, and keeps no state of its
 * own apart from a cache of MySQL server versions. It gets Let's Encrypt certificates over ACME
 * http-01 challenges. It builds quantum spaces with their default keys, groups, roles and cleanup
 * jobs, and sends a space's stored settings to the other entities over the announcement bus. It
 * records timeline events through a fluent builder, checks user-create requests, and reserves
 * logging slots for a space, wiping whatever data the slot still holds. The rest is small support
 * code: incident reports, dev certificates, health smoothing, connection-string defaults, SQLite
 * seed files and mapping between the two HTTP method enums.
 */
using Certes;
using Certes.Acme;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Welbelio;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.API.Internal.Kaleidoscope;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppJobs;
using Welbelio.Glow.API.Internal.Lighthouse.Jobs.Archives;
using Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppStateMachines;
using Welbelio.Glow.API.Internal.Lighthouse.Jobs.Logs;
using Welbelio.Glow.API.Internal.Lighthouse.Jobs.Metrics;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.API.Internal.Prism;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Base.Tools.Certificates;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;
using Swashbuckle.AspNetCore.Swagger;
using System.Collections.Frozen;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using static Welbelio.Cryptography.Asymmetric.ECDSA;
using static Welbelio.Cryptography.Tools;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse;

static class Helpers
{
	/// <summary>
	/// Null and empty strings come back unchanged, so they are never passed to the weak intern
	/// pool; any other string is replaced by its pooled instance when one exists.
	/// </summary>
	public static string WeakInternSafe(string? str)
		=> string.IsNullOrEmpty(str) ? str : Microsoft.NET.StringTools.Strings.WeakIntern(str);

	public static string WeakInternSafe(Span<char> str)
		=> Microsoft.NET.StringTools.Strings.WeakIntern(str);

	public static string WeakInternSafe(ReadOnlySpan<char> str)
		=> Microsoft.NET.StringTools.Strings.WeakIntern(str);

	/// <summary>
	/// Returns PFX bytes for one certificate covering every name in domains. Each ACME
	/// authorization is proven over http-01 before the order is finalized, and authorizations are
	/// handled one after another. Any authorization that ends Invalid, Revoked or Expired, or stays
	/// Pending through all polls, throws and stops the whole order.
	/// </summary>
	public static async Task<byte[]> getLetsEncryptCertificate(IList<string> domains, string email, KeyAlgorithm keyalgo, string? certPassword, CancellationToken cancellationToken = default)
	{
		var uri = Certes.Acme.WellKnownServers.LetsEncryptV2;
		var acme_context = new AcmeContext(uri);

		// Creates the ACME account under the given email; the second argument accepts the terms of
		// service, which Let's Encrypt requires before it takes any order.
		await acme_context.NewAccount(email, true);

		cancellationToken.ThrowIfCancellationRequested();

		var order = await acme_context.NewOrder(domains);

		cancellationToken.ThrowIfCancellationRequested();
		var authz = await order.Authorizations();

		// The order has one authorization per requested identifier, so this loop runs once per
		// domain.
		foreach (var authctx in authz)
		{
			cancellationToken.ThrowIfCancellationRequested();

			var authz_resource = await authctx.Resource();
			var domainName = authz_resource.Identifier.Value;

			DebugEx.TraceLog("Requesting authorization to create certificate for " + domainName);

			var httpChallengeInfo = await authctx.Http();

			cancellationToken.ThrowIfCancellationRequested();

			if (httpChallengeInfo is null)
				throw new InvalidOperationException("Did not receive challenge information for challenge type http-01");

			// Add the challenge to the list of available challenges in the Welbelio network and wait for Prism to accept them
			DebugEx.TraceLog("Register challenge tokens in Prism for domain " + domainName);

			// The token and key authorization are sent to the Prism entities with a 60-second
			// lifetime so they can answer the server's HTTP fetch of the challenge path.
			var registerChallengeReq = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.LetsEncryptChallenge.Request
			{
				Domain = domainName.ToLowerInvariant(),
				Token = httpChallengeInfo.Token,
				AuthKey = httpChallengeInfo.KeyAuthz,
				TimeoutSeconds = 60
			};
			var destk = Registry.SystemFiberMQ.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, "Prism", true);
			await Registry.SystemFiberMQ.BroadcastCallAsync(Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName, destk, registerChallengeReq, cancellationToken);

			cancellationToken.ThrowIfCancellationRequested();

			// The key is kept outside the registration step so that the same (domain, token) pair
			// can be removed once the domain is validated.
			var webUiKey = (string.Empty, string.Empty);
			var webUiData_Value = (registerChallengeReq.AuthKey, DateTime.UtcNow + TimeSpan.FromSeconds(registerChallengeReq.TimeoutSeconds));

			// The domain was lower-cased when the request was built, so the local entry is keyed
			// the same way as the broadcast one.
			webUiKey = (registerChallengeReq.Domain, registerChallengeReq.Token);
			// The local copy expires at now + TimeoutSeconds, for example 12:00:00 UTC + 60 s =
			// 12:01:00 UTC.
			Registry.LetsEncrypt_challenges[webUiKey] = webUiData_Value;


			// Let's encrypt

			DebugEx.TraceLog("Requesting completion of challenge to prove ownership of domain " + domainName);
			// Validation is requested only after both the broadcast and the local entry exist,
			// because the ACME server may fetch the token as soon as this call is made.
			await httpChallengeInfo.Validate();

			cancellationToken.ThrowIfCancellationRequested();

			// Sixty polls spaced two seconds apart give about 120 seconds for the server to reach
			// Valid; the delay only runs while the status is Pending.
			var retries = 60;
			var delay = TimeSpan.FromSeconds(2);
			var isSuccess = false;

			while (!isSuccess && retries > 0)
			{
				retries--;

				authz_resource = await authctx.Resource();
				// Valid stops the loop. Pending sleeps and polls again. Every other status throws
				// at once, so the loop never runs on after a final failure.
				switch (authz_resource.Status)
				{
					case Certes.Acme.Resource.AuthorizationStatus.Valid:
						isSuccess = true;
						ConsoleEx.WriteLine("Lets encrypt authorization success!");
						break;

					case Certes.Acme.Resource.AuthorizationStatus.Pending:
						await Task.Delay(delay);
						break;

					case Certes.Acme.Resource.AuthorizationStatus.Invalid:
						ConsoleEx.WriteLine("Invalid authorization, Error=" + Environment.NewLine + authz_resource.ToJSON());
						throw new InvalidOperationException("The authorization to verify domainName '" + domainName + "' is invalid.");

					case Certes.Acme.Resource.AuthorizationStatus.Revoked:
						throw new InvalidOperationException("The authorization to verify domainName '" + domainName + "' has been revoked.");

					case Certes.Acme.Resource.AuthorizationStatus.Expired:
						throw new InvalidOperationException("The authorization to verify domainName '" + domainName + "' has expired.");

					default:
						throw new ArgumentOutOfRangeException("Unexpected response from server while validating domain ownership.");
				}
			}

			if (!isSuccess)
				throw new InvalidOperationException("The authorization to verify domainName '" + domainName + "' timed-out.");

			// Reached only when the loop ended with Valid, so the local challenge entry is cleared
			// for that domain alone.
			Registry.LetsEncrypt_challenges.Remove(webUiKey);
		}

		cancellationToken.ThrowIfCancellationRequested();
		// The first domain becomes the CSR common name; the order itself still lists all domains,
		// and they appear in the certificate as the order's identifiers.
		var domainNameMain = domains.FirstOrDefault();

		DebugEx.TraceLog("Creating cert for " + domainNameMain);
		var cert = new CsrInfo
		{
			CommonName = domainNameMain
		};

		// A new private key of the requested algorithm is made for each certificate; it exists
		// only inside the returned PFX.
		var privateKey = KeyFactory.NewKey(keyalgo);
		// The third argument names the preferred chain by its root issuer; Certes uses it to pick
		// among alternate chains the server offers.
		var certData = await order.Generate(cert, privateKey, "ISRG X1 Root");

		var pfxBuilder = certData.ToPfx(privateKey);
		// The PFX friendly name lists every domain, e.g. "Let's Encrypt - a.example, b.example",
		// and certPassword protects the file.
		return pfxBuilder.Build("Let's Encrypt - " + string.Join(", ", domains), certPassword);
	}

	/// <summary>
	/// Returns false when no quantum space has this id or its name is empty; otherwise it returns
	/// whatever the broadcast returns. Query exceptions are not caught here.
	/// </summary>
	public static async Task<bool> broadcastQspaceDomainUpdates(long qspaceId)
	{
		var qspaceNameLower = await Registry.DB_Master.ExecuteQueryAsync(db => db.QuantumSpaces
			.Where(qs => qs.Id == qspaceId)
			.Select(qs => qs.Name).FirstOrDefaultAsync());

		if (string.IsNullOrEmpty(qspaceNameLower))
			return false;

		// Space found, broadcast update
		return await BroadcastQspaceUpdate(qspaceId);
	}

	/// <summary>
	/// Matches on Name exactly, and names are stored lower-cased at creation, so callers must pass
	/// the lower-case form. Every failure, including a missing space or a thrown exception, ends as
	/// false.
	/// </summary>
	public static async Task<bool> broadcastQspaceDomainUpdates(string qSpaceNameLower)
	{
		try
		{
			var qspaceId = await Registry.DB_Master.ExecuteQueryAsync(db => db.QuantumSpaces
				.Where(qs => qs.Name == qSpaceNameLower)
				.Select(qs => (long?)qs.Id)
				.FirstOrDefaultAsync());

			// The nullable projection tells "not found" apart from a real id, and the
			// short-circuit skips the broadcast when nothing matched.
			return qspaceId.HasValue && await BroadcastQspaceUpdate(qspaceId.Value);
		}
		catch
		{
			return false;
		}
	}

	

	/// <summary>
	/// Builds a complete QuantumSpace graph but does not add or save it; the caller owns persisting
	/// it on the same context. The db context is used only to load the existing entities and the
	/// "*" entity group that the new space links to.
	/// </summary>
	public static async Task<QuantumSpace> CreateNewQuantumSpaceWithDefaults(dbMasterSchemaContext db, string name, long? ownerId, QuantumSpaceTypes type)
	{
		// Lighthouse's pair comes from the ECDSA generator on curve P-384; the space's pair is
		// RSA, as its readers use it (maintenance token and cookie: RSA.RSAEncrypt/RSADecrypt).
		GenerateKeyPair(CurveType.NIST_P384, out byte[]? pubLH, out byte[]? prvLH);
		// Each space gets two fresh key pairs: an RSA-2048 pair for the space itself and an ECDSA
		// P-384 pair stored in the Lighthouse_RSA_* fields.
		Welbelio.Cryptography.Asymmetric.RSA.GenerateKeyPair(Welbelio.Cryptography.Asymmetric.RSA.KeySizes.RSA_2048, out byte[]? pubQSpace, out byte[]? prvQSpace);

		// Production spaces start at Information for Firefly and Warning for the other components;
		// every other type starts at Debug throughout. Server timings are on only for Firefly-type
		// spaces.
		var e = new QuantumSpace
		{
			Name = name.ToLowerInvariant(),
			NameProper = name,
			OwnerId = ownerId,
			Flags = QuantumSpaceFlags.None,
			Type = type,
			DeploymentId = null,
			IsEnabled = true,
			IsInMaintenance = false,
			IsInInspect = false,
			DisableDeployments = false,

			RSA_PublicKey = pubQSpace,
			RSA_PrivateKey = prvQSpace,
			Lighthouse_RSA_PublicKey = pubLH,
			Lighthouse_RSA_PrivateKey = prvLH,

			DataSeed = GenerateRandomBuffer(0x10000),
			LogLevel_Firefly = type == QuantumSpaceTypes.Production ? Microsoft.Extensions.Logging.LogLevel.Information : Microsoft.Extensions.Logging.LogLevel.Debug,
			LogLevel_Prism = type == QuantumSpaceTypes.Production ? Microsoft.Extensions.Logging.LogLevel.Warning : Microsoft.Extensions.Logging.LogLevel.Debug,
			LogLevel_Kaleidoscope = type == QuantumSpaceTypes.Production ? Microsoft.Extensions.Logging.LogLevel.Warning : Microsoft.Extensions.Logging.LogLevel.Debug,
			LogLevel_Lighthouse = type == QuantumSpaceTypes.Production ? Microsoft.Extensions.Logging.LogLevel.Warning : Microsoft.Extensions.Logging.LogLevel.Debug,

			LoggingFlags_Prism = Welbelio.Glow.API.Internal.Prism.LoggingFlags.None,
			LoggingFlags_Firefly = Welbelio.Glow.API.Internal.Firefly.LoggingFlags.None,
			LoggingFlags_Kaleidoscope = Welbelio.Glow.API.Internal.Kaleidoscope.LoggingFlags.None,
			LoggingFlags_Lighthouse = Welbelio.Glow.API.Internal.Lighthouse.LoggingFlags.None,

			// Default service group
			ServiceGroups =
			[
				new ServiceGroup()
				{
					// The default service group starts with every entity whose SdkType is Service.
					// The space is also linked to the shared entity group named "*", which this
					// code expects to exist already.
					Name = "*",
					NameLower = "*",
					Description = "Default service group. New services/entities will be automatically added to this service group. (unless specified otherwise)",
					Entities = new HashSet<Entity>(await db.Entities.Where(e => e.SdkType == EntityTypes.Service).ToListAsync()),
				}
			],

			// Default entity group
			EntityGroups =
			[
				(await db.EntityGroups.FirstOrDefaultAsync(g => g.NameLower == "*")) !
			],

			// Web
			XFrameOptions = "SAMEORIGIN",
			GlobalRateLimit = 90000,
			ServerTimings = type == QuantumSpaceTypes.Firefly,
			ResponseCompression = true,
			ResponseCompressionOverHttps = true,
			ResponseCompression_MimeTypes = null,
			ResponseCompression_ExcludeMimeTypes = null,
			ResponseCaching = true,
		};

		// Roles, jobs and alerts are built after the object initializer because each of them
		// points back to the finished space instance.
		e.QuantumSpaceRoles = GetDefaultQspaceRoles(e);
		e.Jobs = GetDefaultQspaceJobs(e);
		e.Alerts = GetDefaultQspaceAlerts(e);
		

		return e;
	}

	/// <summary>
	/// No alerts are created by default; the list is empty.
	/// </summary>
	public static List<Alert> GetDefaultQspaceAlerts(QuantumSpace model)
		=> [
		];

	/// <summary>
	/// Three roles are created. Full_Access grants FULL in every area. Read_Only grants only
	/// viewing and listing rights. CICD grants only hologram Push and Deploy. NameNormalized is the
	/// upper-cased name, for example "Read_Only" gives "READ_ONLY".
	/// </summary>
	public static List<QuantumSpaceRole> GetDefaultQspaceRoles(QuantumSpace model)
		=> new()
		{
			new QuantumSpaceRole()
			{
				QuantumSpace = model,
				Name = "Full_Access",
				NameNormalized = "Full_Access".ToUpperInvariant(),
				Description = "Give full access to user",
				CreatedAt = DateTime.UtcNow,
				Entities = QuantumSpacePermissions.EntityPermissions.FULL,
				General = QuantumSpacePermissions.GeneralPermissions.FULL,
				Holograms = QuantumSpacePermissions.HologramPermissions.FULL,
				Incidents = QuantumSpacePermissions.IncidentsPermissions.FULL,
				Logs = QuantumSpacePermissions.LogsPermissions.FULL,
				Management = QuantumSpacePermissions.ManagementPermissions.FULL,
				Services = QuantumSpacePermissions.ServicePermissions.FULL,
				Management_Jobs = QuantumSpacePermissions.ManagementJobPermissions.FULL,
				Management_Alerts = QuantumSpacePermissions.ManagementAlertsPermissions.FULL,
				Management_Users = QuantumSpacePermissions.ManagementUsersPermissions.FULL,
				Management_Roles = QuantumSpacePermissions.ManagementRolesPermissions.FULL,
				Management_IPFiltering = QuantumSpacePermissions.ManagementIPFilteringPermissions.FULL,
				App_AppFeatureFlags = QuantumSpacePermissions.App_AppFeatureFlagsPermissions.FULL,
				App_AppCaches = QuantumSpacePermissions.App_AppCachesPermissions.FULL,
				App_AppJobs = QuantumSpacePermissions.App_AppJobPermissions.FULL,
				App_AppStateMachines = QuantumSpacePermissions.App_AppStateMachinePermissions.FULL,
			},
			new QuantumSpaceRole()
			{
				QuantumSpace = model,
				Name = "Read_Only",
				NameNormalized = "Read_Only".ToUpperInvariant(),
				Description = "Give readonly permissions to user",
				CreatedAt = DateTime.UtcNow,
				Entities = QuantumSpacePermissions.EntityPermissions.None,
				General = QuantumSpacePermissions.GeneralPermissions.None,
				Holograms = QuantumSpacePermissions.HologramPermissions.ListArchives | QuantumSpacePermissions.HologramPermissions.ViewArchive | QuantumSpacePermissions.HologramPermissions.ViewCurrent | QuantumSpacePermissions.HologramPermissions.ViewConfigurations,
				Incidents = QuantumSpacePermissions.IncidentsPermissions.View,
				Logs = QuantumSpacePermissions.LogsPermissions.View,
				Management = QuantumSpacePermissions.ManagementPermissions.None,
				Services = QuantumSpacePermissions.ServicePermissions.List,
				Management_Jobs = QuantumSpacePermissions.ManagementJobPermissions.View | QuantumSpacePermissions.ManagementJobPermissions.List,
				Management_Alerts = QuantumSpacePermissions.ManagementAlertsPermissions.View | QuantumSpacePermissions.ManagementAlertsPermissions.List,
				Management_Users = QuantumSpacePermissions.ManagementUsersPermissions.View | QuantumSpacePermissions.ManagementUsersPermissions.List,
				Management_Roles = QuantumSpacePermissions.ManagementRolesPermissions.View | QuantumSpacePermissions.ManagementRolesPermissions.List,
				Management_IPFiltering = QuantumSpacePermissions.ManagementIPFilteringPermissions.View | QuantumSpacePermissions.ManagementIPFilteringPermissions.List,
				App_AppFeatureFlags = QuantumSpacePermissions.App_AppFeatureFlagsPermissions.List,
				App_AppCaches = QuantumSpacePermissions.App_AppCachesPermissions.View | QuantumSpacePermissions.App_AppCachesPermissions.List,
				App_AppJobs = QuantumSpacePermissions.App_AppJobPermissions.View | QuantumSpacePermissions.App_AppJobPermissions.List,
				App_AppStateMachines = QuantumSpacePermissions.App_AppStateMachinePermissions.View | QuantumSpacePermissions.App_AppStateMachinePermissions.List,
			},
			new QuantumSpaceRole()
			{
				QuantumSpace = model,
				Name = "CICD",
				NameNormalized = "CICD".ToUpperInvariant(),
				Description = "Role for CI/CD agent that will push/deploy new releases",
				CreatedAt = DateTime.UtcNow,
				Entities = QuantumSpacePermissions.EntityPermissions.None,
				General = QuantumSpacePermissions.GeneralPermissions.None,
				Holograms = QuantumSpacePermissions.HologramPermissions.Push | QuantumSpacePermissions.HologramPermissions.Deploy,
				Incidents = QuantumSpacePermissions.IncidentsPermissions.None,
				Logs = QuantumSpacePermissions.LogsPermissions.None,
				Management = QuantumSpacePermissions.ManagementPermissions.None,
				Services = QuantumSpacePermissions.ServicePermissions.None,
				Management_Jobs = QuantumSpacePermissions.ManagementJobPermissions.None,
				Management_Alerts = QuantumSpacePermissions.ManagementAlertsPermissions.None,
				Management_Users = QuantumSpacePermissions.ManagementUsersPermissions.None,
				Management_Roles = QuantumSpacePermissions.ManagementRolesPermissions.None,
				Management_IPFiltering = QuantumSpacePermissions.ManagementIPFilteringPermissions.None,
				App_AppFeatureFlags = QuantumSpacePermissions.App_AppFeatureFlagsPermissions.None,
				App_AppCaches = QuantumSpacePermissions.App_AppCachesPermissions.None,
				App_AppJobs = QuantumSpacePermissions.App_AppJobPermissions.None,
				App_AppStateMachines = QuantumSpacePermissions.App_AppStateMachinePermissions.None,
			},
		};

	/// <summary>
	/// Six enabled purge jobs, each with its settings serialized to JSON in Metadata. Log jobs run
	/// daily; archive, metrics, AppJob and AppStateMachine jobs run weekly. When
	/// Registry.IsRunningInReactor is set, the age thresholds shrink: metrics 10 instead of 240,
	/// AppJobs 10 instead of 90, state machines 15 instead of 90.
	/// </summary>
	public static List<Job> GetDefaultQspaceJobs(QuantumSpace model)
	=> [
		new Job()
		{
			QuantumSpace = model,
			Name = "Log_Purge_Info",
			NameNormalized = "Log_Purge_Info".ToUpperInvariant(),
			Description = "Default information log cleanup job.",
			Category = JobCategories.Logs,
			SubCategory = 1,
			CronExpression = "@daily", // Daily at 00:00
			IsEnabled = true,
			Flags = JobFlags.None,
 			Metadata = new Welbelio.Glow.API.Internal.Lighthouse.Jobs.Logs.Purge.Metadata()
			{
				 MinLogLevel = Microsoft.Extensions.Logging.LogLevel.Trace,
				 MaxLogLevel = Microsoft.Extensions.Logging.LogLevel.Warning,
				 ByVolume = true,
				 Volume_KeepLatest = 10_000,
			}.ToJSON()!,
			CreatedDate = DateTime.UtcNow,
			EditDate = DateTime.UtcNow,
		},
		new Job()
		{
			QuantumSpace = model,
			Name = "Log_Purge_Error",
			NameNormalized = "Log_Purge_Error".ToUpperInvariant(),
			Description = "Default error log cleanup job.",
			Category = JobCategories.Logs,
			SubCategory = 1,
			CronExpression = "@daily", // Daily at 00:00
			IsEnabled = true,
			Flags = JobFlags.None,
 			Metadata = new Welbelio.Glow.API.Internal.Lighthouse.Jobs.Logs.Purge.Metadata()
			{
				 MinLogLevel = Microsoft.Extensions.Logging.LogLevel.Error,
				 MaxLogLevel = Microsoft.Extensions.Logging.LogLevel.Critical,
				 ByVolume = true,
				 Volume_KeepLatest = 20_000,
			}.ToJSON()!,
			CreatedDate = DateTime.UtcNow,
			EditDate = DateTime.UtcNow,
		},
		new Job()
		{
			QuantumSpace = model,
			Name = "Archive_Purge",
			NameNormalized = "Archive_Purge".ToUpperInvariant(),
			Description = "Default archive cleanup job.",
			Category = JobCategories.Archives,
			SubCategory = 1,
			CronExpression = "@weekly", // Every Sunday at 00:00
			IsEnabled = true,
			Flags = JobFlags.None,
 			Metadata = new Welbelio.Glow.API.Internal.Lighthouse.Jobs.Archives.Purge.Metadata()
			{
				 ByVolume = true,
				 Volume_KeepLatest = 6,
			}.ToJSON()!,
			CreatedDate = DateTime.UtcNow,
			EditDate = DateTime.UtcNow,
		},
		new Job()
		{
			QuantumSpace = model,
			Name = "Metrics_Purge",
			NameNormalized = "Metrics_Purge".ToUpperInvariant(),
			Description = "Default metrics cleanup job.",
			Category = JobCategories.Metrics,
			SubCategory = 1,
			CronExpression = "@weekly", // Every Sunday at 00:00
			IsEnabled = true,
			Flags = JobFlags.None,
 			Metadata = new Welbelio.Glow.API.Internal.Lighthouse.Jobs.Metrics.Purge.Metadata()
			{
				 Date_OlderThan = Registry.IsRunningInReactor ? 10 : 240,
			}.ToJSON()!,
			CreatedDate = DateTime.UtcNow,
			EditDate = DateTime.UtcNow,
		},
		new Job()
		{
			QuantumSpace = model,
			Name = "AppJob_Purge",
			NameNormalized = "AppJob_Purge".ToUpperInvariant(),
			Description = "Default AppJob cleanup job.",
			Category = JobCategories.AppJobs,
			SubCategory = 1,
			CronExpression = "@weekly", // Every Sunday at 00:00
			IsEnabled = true,
			Flags = JobFlags.None,
 			Metadata = new Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppJobs.Purge.Metadata()
			{
				 ByDate = true,
				 Date_OlderThan = Registry.IsRunningInReactor ? 10 : 90,

				 Filter_OneTime = true,
				 Filter_Completed = true,
				 Filter_Faulted = true,
				 Filter_Canceled = true,
			}.ToJSON()!,
			CreatedDate = DateTime.UtcNow,
			EditDate = DateTime.UtcNow,
		},
		new Job()
		{
			QuantumSpace = model,
			Name = "AppStateMachines_Purge",
			NameNormalized = "AppStateMachines_Purge".ToUpperInvariant(),
			Description = "Default AppStateMachines cleanup job.",
			Category = JobCategories.AppStateMachines,
			SubCategory = 1,
			CronExpression = "@weekly", // Every Sunday at 00:00
			IsEnabled = true,
			Flags = JobFlags.None,
 			Metadata = new Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppStateMachines.Purge.Metadata()
			{
				 ByDate = true,
				 Date_OlderThan = Registry.IsRunningInReactor ? 15 : 90,

				 Filter_Completed = true,
				 Filter_Faulted = true,
				 Filter_Canceled = true,
			}.ToJSON()!,
			CreatedDate = DateTime.UtcNow,
			EditDate = DateTime.UtcNow,
		},
	];
	
	/// <summary>
	/// Reads the space's stored settings in one projection and sends them as a
	/// QuantumSpaceUpdateAnnouncement to the broadcast routing key on the announcement exchange.
	/// Returns false when the fiber bus is absent, the space is missing, the send reports failure
	/// or any step throws. Returns true one second after a successful send.
	/// </summary>
	public static async Task<bool> BroadcastQspaceUpdate(long qspaceId)
	{
		await using var db = Registry.DB_Master.GetDB();

		var fiber = Registry.SystemFiberMQ;
		if (fiber == null)
			return false;

		// Only enabled IP filters are loaded; child spaces come through as their ids alone.
		var rulegroup = await db.QuantumSpaces
			.Where(q => q.Id == qspaceId)
			.Select(s => new
			{
				RequestCount_Threshold = s.MaLi_AnomalyDetector_RequestCount_Threshold,
				RequestCount_Sensitivity = s.MaLi_AnomalyDetector_RequestCount_Sensitivity,

				RequestDuration_Threshold = s.MaLi_AnomalyDetector_RequestDuration_Threshold,
				RequestDuration_Sensitivity = s.MaLi_AnomalyDetector_RequestDuration_Sensitivity,

				ResponseCode_000_Threshold = s.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold,
				ResponseCode_000_Sensitivity = s.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity,

				ResponseCode_2xx_Threshold = s.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold,
				ResponseCode_2xx_Sensitivity = s.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity,

				ResponseCode_4xx_Threshold = s.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold,
				ResponseCode_4xx_Sensitivity = s.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity,

				ResponseCode_5xx_Threshold = s.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold,
				ResponseCode_5xx_Sensitivity = s.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity,

				LoggingHandlingMode_IP = s.LoggingHandlingMode_IP,
				LoggingHandlingMode_Email = s.LoggingHandlingMode_Email,
				LoggingHandlingMode_Telephone = s.LoggingHandlingMode_Telephone,
				LoggingHandlingMode_CreditCard = s.LoggingHandlingMode_CreditCard,

				LogLevel_Prism = s.LogLevel_Prism,
				LogLevel_Kaleidoscope = s.LogLevel_Kaleidoscope,
				LogLevel_Firefly = s.LogLevel_Firefly,
				LogLevel_Lighthouse = s.LogLevel_Lighthouse,

				LoggingFlags_Prism = s.LoggingFlags_Prism,
				LoggingFlags_Kaleidoscope = s.LoggingFlags_Kaleidoscope,
				LoggingFlags_Firefly = s.LoggingFlags_Firefly,
				LoggingFlags_Lighthouse = s.LoggingFlags_Lighthouse,

				Children = s.Children.Select(c => c.Child.Id).ToList(),

				XFrameOptions = s.XFrameOptions,
				ExtraCORS = s.ExtraCORS,

				GlobalRateLimit = s.GlobalRateLimit,
				ServerTimings = s.ServerTimings,
				ResponseCompression = s.ResponseCompression,
				ResponseCompressionOverHttps = s.ResponseCompressionOverHttps,
				ResponseCompression_MimeTypes = s.ResponseCompression_MimeTypes,
				ResponseCompression_ExcludeMimeTypes = s.ResponseCompression_ExcludeMimeTypes,
				ResponseCaching = s.ResponseCaching,

				Domains = s.QuantumSpaceDomains,
				IPFilters = s.IPFilters.Where(f => f.IsEnabled).Select(f => new { f.DenyList, f.ExcludeList }).ToList(),
			})
			.FirstOrDefaultAsync();

		if (rulegroup == null)
			return false;

		try
		{
			// Keyed by domain name. A duplicate domain makes Add throw, and the outer catch turns
			// that into a false result.
			var dictDomains = new Dictionary<string, Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.DomainInfo>();
			foreach (var d in rulegroup.Domains)
			{
				// A null certificate id maps to -1, so the lookup below runs only for a positive
				// id.
				var certId = d.CertificateId ?? -1L;

				var domainInfo = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.DomainInfo
				{
					DefaultService = d.DefaultService,
					StrictTransportSecurity = d.StrictTransportSecurity,
				};

				if (certId > 0L)
				{
					// If the certificate row is missing or its lookup throws, the domain is still
					// announced, just without certificate fields.
					try
					{
						var cert = await db.Certificates.FirstOrDefaultAsync(c => c.Id == certId);
						if (cert != null)
						{
							domainInfo.CertificateId = certId;
							domainInfo.CertificateDeploymentVersion = cert.DeploymentVersion;
							domainInfo.CertificateType = cert.CertificateType;
							domainInfo.CertificatePassword = cert.Password;
							domainInfo.CertificateFileData = cert.FileData;
						}
					}
					catch (Exception ex)
					{
						DebugEx.Assert(ex, "Unable to setup certificate info");
					}
				}
				
				dictDomains.Add(d.Domain, domainInfo);
			}

			// Left null when no enabled filters exist, so receivers get no rule set rather than an
			// empty one.
			Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IPFilteringRules? ipfrules = null;
			if (rulegroup.IPFilters != null && rulegroup.IPFilters.Count > 0)
			{
				ipfrules = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IPFilteringRules()
				{
					Rules = rulegroup.IPFilters.Select(f => new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IPFilteringRule()
					{
						DenyIPs = f.DenyList,
						ExcludeIPs = f.ExcludeList,
					}).ToList()
				};
			}

			// ExtraCORS is stored as a JSON string and is parsed into a list here. The compression
			// and caching flags fall back to true only when rulegroup is null, which cannot happen
			// past the check above.
			var msg = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.QuantumSpaceUpdateAnnouncement()
			{
				QuantumSpaceId = qspaceId,

				MaLi_AnomalyDetector_RequestCount_Threshold = rulegroup.RequestCount_Threshold,
				MaLi_AnomalyDetector_RequestCount_Sensitivity = rulegroup.RequestCount_Sensitivity,

				MaLi_AnomalyDetector_RequestDuration_Threshold = rulegroup.RequestDuration_Threshold,
				MaLi_AnomalyDetector_RequestDuration_Sensitivity = rulegroup.RequestDuration_Sensitivity,

				MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = rulegroup.ResponseCode_000_Threshold,
				MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = rulegroup.ResponseCode_000_Sensitivity,

				MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = rulegroup.ResponseCode_2xx_Threshold,
				MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = rulegroup.ResponseCode_2xx_Sensitivity,

				MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = rulegroup.ResponseCode_4xx_Threshold,
				MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = rulegroup.ResponseCode_4xx_Sensitivity,

				MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = rulegroup.ResponseCode_5xx_Threshold,
				MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = rulegroup.ResponseCode_5xx_Sensitivity,

				LoggingHandlingMode_IP = rulegroup.LoggingHandlingMode_IP,
				LoggingHandlingMode_Email = rulegroup.LoggingHandlingMode_Email,
				LoggingHandlingMode_Telephone = rulegroup.LoggingHandlingMode_Telephone,
				LoggingHandlingMode_CreditCard = rulegroup.LoggingHandlingMode_CreditCard,
				
				LogLevel_Prism = rulegroup.LogLevel_Prism,
				LogLevel_Kaleidoscope = rulegroup.LogLevel_Kaleidoscope,
				LogLevel_Firefly = rulegroup.LogLevel_Firefly,
				LogLevel_Lighthouse = rulegroup.LogLevel_Lighthouse,

				LoggingFlags_Prism = rulegroup.LoggingFlags_Prism,
				LoggingFlags_Kaleidoscope = rulegroup.LoggingFlags_Kaleidoscope,
				LoggingFlags_Firefly = rulegroup.LoggingFlags_Firefly,
				LoggingFlags_Lighthouse = rulegroup.LoggingFlags_Lighthouse,
				Domains = dictDomains,
				IPFilters = ipfrules,
				Children = rulegroup.Children,
				XFrameOptions = rulegroup.XFrameOptions,
				ExtraCORS = rulegroup.ExtraCORS?.FromJSON<List<string>>(),
				GlobalRateLimit = rulegroup.GlobalRateLimit,
				ServerTimings = rulegroup.ServerTimings,

				ResponseCompression = new Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCompressionPolicy
				{
					Enabled = rulegroup?.ResponseCompression ?? true,
					EnableForHttps = rulegroup?.ResponseCompressionOverHttps ?? true,
					SetMimeTypes = rulegroup?.ResponseCompression_MimeTypes,
					SetExcludedMimeTypes = rulegroup?.ResponseCompression_ExcludeMimeTypes,
				},
				ResponseCaching = new Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCachingPolicy
				{
					Enabled = rulegroup?.ResponseCaching ?? true,
				},
			};

			var destk = fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true);
			// SendMessage publishes to the announcement exchange; unlike the Let's Encrypt
			// broadcast it does not wait for replies.
			var destOk = await fiber.SendMessage(Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, destk, msg);

			if (!destOk)
				return false;

			// The caller's task does not complete until one second after a successful send.
			await Task.Delay(1000);

			return true;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Gathers the fields of one timeline event through chained calls; nothing is written until
	/// SubmitAsync. Each With/For call overwrites its earlier value, except WithValue, which
	/// appends.
	/// </summary>
	public sealed class TimeLineEntryBuilder
	{
		public readonly long? QuantumSpaceId;
		public readonly long? UserId;
		public readonly TimelineEventType Type;
		public readonly TimelineEventAction Action;
		public readonly eMessages Message;

		/// <summary>
		/// These can hold strings or any objects; SubmitAsync chooses how to compare them based on
		/// their runtime types.
		/// </summary>
		private object? changeset_before = null;
		private object? changeset_after = null;

		public string? ActionContext { get; private set; }
		public long? HologramId { get; private set; }
		public long? DeploymentId { get; private set; }

		/// <summary>
		/// Type and Action come from the message table. A message with no entry gets Unknown for
		/// both.
		/// </summary>
		public TimeLineEntryBuilder(long? quantumSpaceId, long? userId, eMessages message)
		{
			QuantumSpaceId = quantumSpaceId;
			UserId = userId;
			Message = message;
			// Type and Action come from the message table. A message with no entry gets Unknown for
			// both.
			var info = Welbelio.Glow.API.Internal.Lighthouse.Timeline.Constants.Messages.TryGetOrDefaultReadonly(message);
			Type = info?.Type ?? TimelineEventType.Unknown;
			Action = info?.Action ?? TimelineEventAction.Unknown;

			Values = new List<TimelineEventValue>();
		}

		public readonly List<TimelineEventValue> Values;

		/// <summary>
		/// Adds one key/text pair with optional data; adding the same key twice keeps both entries.
		/// </summary>
		public TimeLineEntryBuilder WithValue(string key, string text, string? data = null)
		{
			Values.Add(new()
			{
				k = key,
				v = text,
				d = data,
			});

			return this;
		}

		/// <summary>
		/// A null user adds nothing. Otherwise the username is the text, and the user's Id and
		/// email go into the data JSON.
		/// </summary>
		public TimeLineEntryBuilder WithValue_User(string key, User? user)
		{
			if (user != null)
				WithValue(key, user.Username, new { Id = user.Id, EMail = user.Email }.ToJSON());

			return this;
		}

		/// <summary>
		/// A null space adds nothing. Otherwise the space name is the text, and its Id and
		/// DeploymentId go into the data JSON.
		/// </summary>
		public TimeLineEntryBuilder WithValue_QuantumSpace(string key, QuantumSpaceInfo? qspace)
		{
			if (qspace is not null)
				WithValue(key, qspace.Name, new { Id = qspace.Id, DeploymentId = qspace.DeploymentId }.ToJSON());

			return this;
		}

		/// <summary>
		/// The context object is serialized at once, so changes made to it after this call are not
		/// recorded.
		/// </summary>
		public TimeLineEntryBuilder WithActionContext(object? actionContext)
		{
			ActionContext = actionContext?.ToJSON();
			return this;
		}

		public TimeLineEntryBuilder ForHologram(long hologramId)
		{
			HologramId = hologramId;
			return this;
		}

		public TimeLineEntryBuilder ForDeploymentId(long? deploymentId)
		{
			DeploymentId = deploymentId;
			return this;
		}

		public TimeLineEntryBuilder WithChangeSet(object? before, object? after)
		{
			changeset_before = before;
			changeset_after = after;
			return this;
		}

		/// <summary>
		/// Writes the event through db and never throws. Changeset errors drop only the changeset,
		/// and insert errors are reported through DebugEx.Assert.
		/// </summary>
		public async Task SubmitAsync(Database<dbMasterSchemaContext> db)
		{
			string? changeset = null;

			if (changeset_before != null || changeset_after != null)
			{
				try
				{
					// When both sides are strings or null, they are stored as a Before/After pair
					// unless both refer to the same string instance.
					if ((changeset_before == null || changeset_before is string) && (changeset_after == null || changeset_after is string))
					{
						if (changeset_before != changeset_after)
							changeset = new { Before = (string?)changeset_before, After = (string?)changeset_after }.ToJSON();
					}
					else
					{
						// For objects, a string side is treated as ready-made JSON and any other
						// side is serialized; a null side becomes "" and is then parsed as {}.
						var json_pre = (changeset_before is string ? (string?)changeset_before : (changeset_before?.ToJSON())) ?? "";
						var json_post = (changeset_after is string ? (string?)changeset_after : (changeset_after?.ToJSON())) ?? "";
						var jnode_pre = System.Text.Json.Nodes.JsonNode.Parse(string.IsNullOrEmpty(json_pre) ? "{}" : json_pre);
						var jnode_post = System.Text.Json.Nodes.JsonNode.Parse(string.IsNullOrEmpty(json_post) ? "{}" : json_post);
						// The JSON diff returns null when both documents are equal, and then no
						// changeset is stored.
						var diff = System.Text.Json.JsonDiffPatch.JsonDiffPatcher.Diff(jnode_pre, jnode_post);
						changeset = diff?.ToJsonString().TrimOrNull();
					}
				}
				catch { }
			}

			// An empty values list is stored as null rather than as "[]".
			var valuesJson = (Values.Count > 0 ? Values?.ToJSON() : null);

			try
			{
				await db.ExecuteQueryAsync(async _db =>
				{
					var l = new TimelineEvent()
					{
						QuantumSpaceId = QuantumSpaceId,
						UserId = UserId,
						Type = Type,
						Timestamp = DateTime.UtcNow,
						HologramId = HologramId,
						DeploymentId = DeploymentId,
						Message = Message,
						ChangeSet = changeset?.TrimOrNull(),
						Values = valuesJson,
						ActionContext = ActionContext
					};

					await _db.InsertAsync(l);
				});
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex, "Exception while submitting timeline event");
			}
		}
	}

	/// <summary>
	/// Starting point for a timeline entry. The returned builder writes nothing until SubmitAsync
	/// is called on it.
	/// </summary>
	public static TimeLineEntryBuilder SubmitTimelineEntry(long? quantumSpaceId, long? userId, eMessages message)
	{
		return new TimeLineEntryBuilder(quantumSpaceId, userId, message);
	}

	/// <summary>
	/// Returns null when the request is valid. Otherwise it returns the message of the first failed
	/// check, in this order: username, name, email, avatar, uniqueness, role. An unexpected
	/// exception is reported and its message returned as the error.
	/// </summary>
	public static async ValueTask<string?> CheckUserCreateRequest(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Create.Request req, bool AllowExistingUser = false)
	{
		try
		{
			var reqUserName = req.UserName;

			var db_master = Registry.DB_Master;

			if (string.IsNullOrEmpty(req.UserName))
				return "Invalid Username";
			if (req.UserName.Length > 512)
				return "Username length exceed maximum (512)";
			// Rejects the username when filtering it through the username character set changes
			// it, so any character outside that set fails.
			if (req.UserName != req.UserName.FilterCharacterSet(API.Internal.Helpers.NamingHelpers.UsernameCharacterSet))
				return $"Username contains invalid characters";

			if (string.IsNullOrEmpty(req.Name))
				return "Invalid Name";
			if ((req.Name?.Length ?? 0) > 512)
				return "Name length exceed maximum (512)";

			if ((req.Email?.Length ?? 0) > 512)
				return "Email length exceed maximum (512)";

			// The avatar limit is 1024 * 1024 = 1,048,576 in Length units; a null avatar passes.
			if ((req.Avatar != null) && (req.Avatar.Length > (1024 * 1024)))
				return $"Avatar file size exceeds maximum size ({(1024 * 1024)})";

			// Skipping the uniqueness check lets a request be validated for a user that already
			// exists.
			if (!AllowExistingUser)
			{
				if (await db_master.ExecuteQueryAsync(async db => await db.Users.AnyAsync(_u => _u.Username == reqUserName))
					.ConfigureAwait(continueOnCapturedContext: false))
				{
					return "Username '" + reqUserName + "' already exists.";
				}
			}

			var roleId = req.RoleId;

			// The role must exist whatever AllowExistingUser says.
			if (!(await db_master.ExecuteQueryAsync(async db => await db.Roles.AnyAsync(_r => _r.Id == roleId))))
				return $"Role with id {roleId} does not exists.";

			return null;
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex);
			return ex.Message;
		}
	}

	/// <summary>
	/// Returns the space's logging slot. An existing slot is returned without changes; otherwise a
	/// free one is reserved and recorded on the space, and the slot's old data is wiped. Throws
	/// when the space does not exist. Returns null when every slot is taken or when assigning the
	/// slot fails.
	/// </summary>
	public static async Task<int?> ReserveSlotForQuantumSpace(long qspaceId)
	{
		await using var db = Registry.DB_Master.GetDB();
		var qspace = await db.QuantumSpaces.FirstOrDefaultAsync(q => q.Id == qspaceId);

		if (qspace == null)
		{
			throw new Exception("Quantum space not found");
		}

		if (qspace.SlotId != null)
		{
			return qspace.SlotId.Value;
		}

		// Get the next available slot
		var allSlots = Enumerable.Range(0, 10).ToList();
		// Slots 0 to 9 are tried first, in random order; slots 10 to 24 follow in order, for 25 in
		// total.
		allSlots.Shuffle();
		allSlots.AddRange(Enumerable.Range(0, 25).Skip(10).ToList());

		SlotReservation? freeSlot = null;

		foreach (var slotId in allSlots)
		{
			try
			{
				// A check followed by an insert is not atomic. If SaveChangesAsync throws, for
				// example because the slot was taken in between, the catch clears the attempt and
				// the loop moves on to the next slot.
				var exists = await db.SlotReservations.AnyAsync(r => r.SlotId == slotId);

				if (!exists)
				{
					var newSlot = new SlotReservation
					{
						SlotId = slotId,
						QuantumSpaceId = qspaceId
					};

					await db.AddAsync(newSlot);
					await db.SaveChangesAsync();

					freeSlot = newSlot;
					break;
				}
			}
			catch
			{
				freeSlot = null;
				// Added reservations that failed to save are detached so that later
				// SaveChangesAsync calls do not try to insert them again.
				foreach (var entry in db.ChangeTracker.Entries<SlotReservation>().Where(e => e.State == EntityState.Added).ToList())
					entry.State = EntityState.Detached;
			}
		}


		if (freeSlot == null)
		{
			DebugEx.TraceError("Failed to assign logging slot it to qspace (no available slots found)");
		}
		else
		{
			try
			{
				var slotId = freeSlot.SlotId;

				qspace.SlotId = slotId;

				await db.SaveChangesAsync();

				// Logs and app-cache rows left under this slot id are removed before the space
				// uses it.
				await CleanDataForSlot(slotId);
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex, "Failed to assign logging slot it to qspace");


				// Rolls the reservation back when the slot could not be recorded on the space, so
				// the slot stays free for later calls; errors in the rollback are ignored.
				try
				{
					db.Remove(freeSlot);
					await db.SaveChangesAsync();
				}
				catch{}

				freeSlot = null;
			}
		}

		return freeSlot?.SlotId;
	}


	/// <summary>
	/// Deletes log entries and app-cache entries for the slot at the same time. Each part catches
	/// its own errors, so the returned task completes without faulting.
	/// </summary>
	public static Task CleanDataForSlot(int slotId)
	{
		return Task.WhenAll([
			CleanLogsAsync(),
			CleanAppCacheAsync(),
		]);

		async Task CleanLogsAsync()
		{
			try
			{
				await using var db2 = Registry.DB_Logging.GetDB();
				// Removes this slot's log rows, then prunes unreferenced log strings, stopping
				// that prune after 10 seconds.
				await db2.GetLogEntries(slotId).ExecuteDeleteAsync();

				// Cleanup LogStrings while we are here
				await dbLoggingSchemaContext.CleanupLogStrings().TimeoutAfter(TimespanEx.FromSeconds(10));
			}
			catch {}
		}

		async Task CleanAppCacheAsync()
		{
			try
			{
				await using var db2 = Registry.DB_AppData.GetDB();
				await db2.GetAppCacheEntries(slotId).ExecuteDeleteAsync();
			}
			catch {}
		}
	}



	public static Task ReportIncident(
		SDK.IncidentTypes IncidentType,
		QuantumSpaceInfo? TargetQuantumSpace,
		string Title,
		string Description,
		string Category,
		string? DataType = null,
		string? Data = null,
		Exception? Exception = null,
		User? TargetUser = null,
		long? TargetDeploymentId = null,
		string? TargetService = null,
		string? TargetModule = null,
		string? TargetAction = null,
		PhotonId TargetPhotonId = default,
		bool IsEntitySpecific = false,
		long? AlertId = null,
		long? AppJobQueueId = null,
		Guid? AppJobId = null,
		long? AppFSMBucketId = null,
		Guid? AppFSMMachineId = null,
		DateTime? timestamp = null
	)
	{
		// When no space is given, the target id is 0. The alert, AppJob and state-machine ids are
		// not put on the message; they go to the handler as separate arguments.
		var msg = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport.Request()
		{
			IncidentType = IncidentType,
			TargetQuantumSpaceId = TargetQuantumSpace?.Id ?? 0L,
			Title = Title,
			Description = Description,
			Category = Category,
			Timestamp = timestamp ?? DateTime.UtcNow,
			Data = Data,
			DataType = DataType,
			Flags = 
				(IncidentFlags.None) | 
				(IsEntitySpecific ? IncidentFlags.EntitySpecific : IncidentFlags.None),
			TargetUserId = TargetUser?.Id,
			TargetDeploymentId = TargetDeploymentId,
			TargetService = TargetService,
			TargetModule = TargetModule,
			TargetEndpoint = TargetAction,
			TargetPhotonId = TargetPhotonId,
		};
		
		msg.SetEntityId(Registry.EntityId);
		msg.SetEntityType(Registry.EntityType);
		// The message is stamped with this entity's id and type, fence 0 and no service name
		// before it is handed to the handler.
		msg.SetQuantumSpaceFence(0);
		msg.SetServiceName(null); // Goes to Lighthouse

		// An exception replaces any DataType and Data passed in, using the exception's type name
		// and its JSON form, and sets HasException.
		if (Exception is not null)
		{
			msg.DataType = Exception.GetType().FullName;
			msg.Data = Exception.ToJSON();
			msg.Flags |= IncidentFlags.HasException;
		}

		// Send
		
		return Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers.IncidentReport.ReportIncident(
			msg,
			AlertId,
			AppJobQueueId,
			AppJobId,
			AppFSMBucketId,
			AppFSMMachineId
		);
	}

	/// <summary>
	/// Makes a self-signed certificate for the domain and for domain:16001 and returns an unsaved
	/// Certificate model; saving it is left to the caller. The PFX in FileData is protected by a
	/// random 12-character password that is stored next to it.
	/// </summary>
	public static Certificate GenerateNewDevCertificateForQspace(string name, string domain)
	{
		using var cert = CertificateGenerator.Generate(domain + ", " + domain + ":16001", domain ?? "", "Welbelio Glow Dev Certificate");
		var pwd = MathTools.GenerateRandomAlphaNumericString(12);

		// Store in database

		var cert_model = new Certificate()
		{
			Name = name,
			FileData = cert.Export(X509ContentType.Pfx, pwd),
			Password = pwd,
			AddedBy = "_system_",
			ModifiedBy = "_devcert_",
			CertificateType = CertificateTypes.X509,
			Comment = name + " qSpace auto-generated dev certificate",
			Domains = domain + ", " + domain + ":16001",
			IsLetsEncrypt = false,
			Fingerprint = cert.Thumbprint,
			SerialNumber = cert.SerialNumber,
			Description = cert.FriendlyName,
			IssuerName = cert.Issuer,
			SubjectName = cert.SubjectName.Name,
			NotBefore = cert.NotBefore.ToUniversalTime(),
			NotAfter = cert.NotAfter.ToUniversalTime()
		};

		#region (Optional) Add certificate to trust store (Only on Windows)
		// Adds the certificate to the machine's TrustedPeople store; any failure, such as a
		// platform without that store or missing rights, is ignored and the model is still
		// returned.
		try
		{
			using (var trustStore = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.TrustedPeople, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine))
			{
				trustStore.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadWrite);
				trustStore.Add(cert);
			}
		}
		catch { }
		#endregion


		return cert_model;
	}

	/// <summary>
	/// Smooths each percentile of the new health sample against the previous one, writing the
	/// result into nV. P0 uses a falling weight of 0.4 where the other percentiles use 0.7; every
	/// percentile uses 0.8 when rising.
	/// </summary>
	public static void HealthSmoothFunc(Welbelio.MetricsPercentiles1<float> pV, ref Welbelio.MetricsPercentiles1<float> nV)
	{
		nV.P0 = HealthSmoothFunc(pV.P0, nV.P0, 0.4F, 0.8F);
		nV.P50 = HealthSmoothFunc(pV.P50, nV.P50, 0.7F, 0.8F);
		nV.P75 = HealthSmoothFunc(pV.P75, nV.P75, 0.7F, 0.8F);
		nV.P95 = HealthSmoothFunc(pV.P95, nV.P95, 0.7F, 0.8F);
		nV.P100 = HealthSmoothFunc(pV.P100, nV.P100, 0.7F, 0.8F);
	}

	/// <summary>
	/// The blend weight is tensorHigher when the new value is above the previous one and
	/// tensorLower otherwise. Results below 0.05 snap to 0 and results above 0.95 snap to 1; for
	/// example 0.03 becomes 0 and 0.97 becomes 1.
	/// </summary>
	public static float HealthSmoothFunc(float pV, float nV, float tensorLower, float tensorHigher)
	{
		var ret = (nV > pV ? tensorHigher : tensorLower).Lerp(pV, nV);

		if (ret < 0.05)
			ret = 0;
		else if (ret > 0.95)
			ret = 1;

		return ret;
	}

	/// <summary>
	/// Runs on the thread pool and deletes message strings that no log entry refers to any more;
	/// errors are swallowed.
	/// </summary>
	public static Task CleanupLogStrings()
	{
		return Task.Run(async () =>
		{
			try
			{
				await using var logging = Registry.DB_Logging.GetDB();
				await logging.StringsMessage.Where(s => s.LogEntries0.Count == 0).ExecuteDeleteAsync();
			}
			catch
			{

			}
		});
	}

	/// <summary>
	/// Deletes saved ray-log bookmarks whose ray no longer exists in the space's logging slot. The
	/// space must have a SlotId; without one the exception is swallowed and nothing is deleted.
	/// </summary>
	public static async Task CleanupUserSavedLogsForQspace(QuantumSpaceInfo qSpace)
	{
		// Yielding first lets the caller continue before any database work starts.
		await Task.Yield();

		try
		{
			var qSpaceId = qSpace.Id;
			await using var db = Registry.DB_Master.GetDB();
			await using var logdb = Registry.DB_Logging.GetDB();
			var qSpaceSlotId = qSpace.SlotId!.Value;

			var logRays = logdb.GetLogRays(qSpaceSlotId);
			var savedLogs = await db.QuantumSpaceUserSavedRayLogs.Where(e => e.QuantumSpaceId == qSpaceId).Select(r => r.RayId).ToListAsync();
			var set = savedLogs.ToHashSet();

			// Ray ids are checked in chunks of 1000. For example, if a chunk is {A, B, C} and only
			// A and C still exist in the logs, only the bookmark for B is deleted.
			foreach (var s in set.Chunk(1000))
			{
				var existingLogs = await logRays.Where(r => s.Contains(r.RayId)).Select(r => r.RayId).ToListAsync();
				var missingLogs = s.Except(existingLogs).ToList();
				await db.QuantumSpaceUserSavedRayLogs.Where(e => e.QuantumSpaceId == qSpaceId && missingLogs.Contains(e.RayId)).ExecuteDeleteAsync();
			}
		}
		catch
		{

		}
	}

	/// <summary>
	/// Finds an entity group by its lower-cased name, or creates it, linked to the given space when
	/// one is found. A null name, or cancellation before success, returns null. Errors are retried
	/// every 150 ms.
	/// </summary>
	public static async Task<EntityGroup?> GetOrCreateEntityGroup(dbMasterSchemaContext db, string? name, CancellationToken cancellationToken, long? qSpaceId = null)
	{
		if (name is null)
			return null;

		var nameLower = name.ToLowerInvariant();

		// The first lookup goes through the second-level cache with a 25 ms absolute expiry; the
		// lookup inside the loop bypasses that cache.
		var egroup = await db.EntityGroups.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25)).FirstOrDefaultAsync(g => g.NameLower == nameLower).ConfigureAwait(false);
		if (egroup != null)
			return egroup;

		QuantumSpace? qSpace = null;
		if (qSpaceId is not null)
		{
			qSpace = await db.QuantumSpaces.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25)).FirstOrDefaultAsync(g => g.Id == qSpaceId.Value).ConfigureAwait(false);
		}

		// A successful save does not return directly. The next pass of the loop reads the row back
		// and returns it; if a concurrent creator won, the save fails and the retry finds that
		// creator's row.
		while (!cancellationToken.IsCancellationRequested)
		{
			try
			{
				egroup = await db.EntityGroups.FirstOrDefaultAsync(g => g.NameLower == nameLower).ConfigureAwait(false);

				if (egroup != null)
					return egroup;

				egroup = new EntityGroup()
				{
					Name = name,
					NameLower = nameLower,
				};
				if (qSpace != null)
					egroup.QuantumSpaces = [qSpace];

				await db.AddAsync(egroup).ConfigureAwait(false);
				await db.SaveChangesAsync().ConfigureAwait(false);
			}
			catch { await Task.Delay(150); } // let's try again in a bit
		}

		return null;
	}
	/// <summary>
	/// Same find-or-create loop as GetOrCreateEntityGroup, but matched on both the space id and the
	/// lower-cased name, so each space has its own groups.
	/// </summary>
	public static async Task<ServiceGroup?> GetOrCreateServiceGroup(dbMasterSchemaContext db, long qSpaceId, string? name, CancellationToken cancellationToken = default)
	{
		if (name is null)
			return null;

		var nameLower = name.ToLowerInvariant();

		var service = await db.ServiceGroups.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25)).FirstOrDefaultAsync(g => g.QuantumSpaceId == qSpaceId && g.NameLower == nameLower).ConfigureAwait(false);
		if (service != null)
			return service;

		while (!cancellationToken.IsCancellationRequested)
		{
			try
			{
				service = await db.ServiceGroups.FirstOrDefaultAsync(g => g.QuantumSpaceId == qSpaceId && g.NameLower == nameLower).ConfigureAwait(false);

				if (service != null)
					return service;

				service = new ServiceGroup()
				{
					QuantumSpaceId = qSpaceId,
					Name = name,
					NameLower = nameLower,
				};

				await db.AddAsync(service).ConfigureAwait(false);
				await db.SaveChangesAsync().ConfigureAwait(false);
			}
			catch { await Task.Delay(150); } // let's try again in a bit
		}

		return null;
	}

	/// <summary>
	/// Appends CommandTimeout=900 unless the key already follows a semicolon, with or without
	/// spaces around "=" or after the semicolon. For example "Host=db;Port=5432;" becomes
	/// "Host=db;Port=5432;CommandTimeout=900;". An empty string comes back unchanged.
	/// </summary>
	public static string fixPostgreConnectionString(string connectionString)
	{
		connectionString = connectionString.TrimOrNull()!;
		if (string.IsNullOrEmpty(connectionString))
			return connectionString;

		if (
			!connectionString.Contains(";CommandTimeout=", StringComparison.InvariantCultureIgnoreCase) &&
			!connectionString.Contains(";CommandTimeout =", StringComparison.InvariantCultureIgnoreCase) &&
			!connectionString.Contains("; CommandTimeout=", StringComparison.InvariantCultureIgnoreCase) &&
			!connectionString.Contains("; CommandTimeout =", StringComparison.InvariantCultureIgnoreCase)
		)
		{
			// TrimEnd removes any trailing semicolons so the appended pair follows exactly one
			// separator.
			connectionString = connectionString.TrimEnd(';') + ";CommandTimeout=900;";
		}

		return connectionString;
	}

	/// <summary>
	/// Adds defaults the same way as the PostgreSQL version, in two steps: "default command
	/// timeout=900", then "AllowLoadLocalInfile=true", each added only if its key is not already
	/// set after a semicolon.
	/// </summary>
	public static string fixMySqlConnectionString(string connectionString)
	{
		connectionString = connectionString.TrimOrNull()!;
		if (string.IsNullOrEmpty(connectionString))
			return connectionString;

		if (
			!connectionString.Contains(";default command timeout=", StringComparison.InvariantCultureIgnoreCase) &&
			!connectionString.Contains(";default command timeout =", StringComparison.InvariantCultureIgnoreCase) &&
			!connectionString.Contains("; default command timeout=", StringComparison.InvariantCultureIgnoreCase) &&
			!connectionString.Contains("; default command timeout =", StringComparison.InvariantCultureIgnoreCase)
		)
		{
			connectionString = connectionString.TrimEnd(';') + ";default command timeout=900;";
		}

		if (
			!connectionString.Contains(";AllowLoadLocalInfile=", StringComparison.InvariantCultureIgnoreCase) &&
			!connectionString.Contains(";AllowLoadLocalInfile =", StringComparison.InvariantCultureIgnoreCase) &&
			!connectionString.Contains("; AllowLoadLocalInfile=", StringComparison.InvariantCultureIgnoreCase) &&
			!connectionString.Contains("; AllowLoadLocalInfile =", StringComparison.InvariantCultureIgnoreCase)
		)
		{
			connectionString = connectionString.TrimEnd(';') + ";AllowLoadLocalInfile=true;";
		}

		return connectionString;
	}

	/// <summary>
	/// Cached by the connection string as passed in, so detection runs once per distinct string,
	/// and each later call gets back the stored, possibly rewritten, string.
	/// </summary>
	static readonly LazyCacheStrong<string, (string connectionString, ServerVersion sv)> serverVersionCache = new(getOrAutoDetect);

	/// <summary>
	/// Replaces the caller's connection string with the cached version, which may have been
	/// rewritten while the server version was read.
	/// </summary>
	public static ServerVersion GetMySqlServerVersion(ref string connectionString)
	{
		var json = serverVersionCache[connectionString];
		connectionString = json.connectionString;
		return json.sv;
	}

	/// <summary>
	/// Takes the server version from the connection string when one is present and parses;
	/// otherwise ServerVersion.AutoDetect connects to the server to read it.
	/// </summary>
	static (string connectionString, ServerVersion sv) getOrAutoDetect(string connectionString)
	{
		var cs = Database.TryGetMySqlServerVersion(ref connectionString);
		if (cs != null && ServerVersion.TryParse(cs, out var svMySql))
			return (connectionString, svMySql);

		return (connectionString, ServerVersion.AutoDetect(connectionString));
	}

	/// <summary>
	/// Deletes the listed older SQLite files for this type, plus their -shm and -wal files, from
	/// the data folder. Missing files are skipped and errors are ignored.
	/// </summary>
	public static void CleanOldDB(string type)
	{
		void delFinal(string dir, string fname)
		{
			try
			{
				var path = Path.Combine(dir, fname);
				if (File.Exists(path))
					File.Delete(path);
			}
			catch
			{

			}
		}

		void Del(string fname)
		{
			delFinal(Registry.Configs.DataPath, fname);
			delFinal(Registry.Configs.DataPath, fname + "-shm");
			delFinal(Registry.Configs.DataPath, fname + "-wal");
		}

		try
		{
			Del($"Welbelio.Glow.Lighthouse.{type}-v1.0.db");
			Del($"Welbelio.Glow.Lighthouse.{type}-v1.1.db");

			Del($"Welbelio.Glow.Lighthouse.{type}-v2.0.db");
			Del($"Welbelio.Glow.Lighthouse.{type}-v2.0.1.db");
			Del($"Welbelio.Glow.Lighthouse.{type}-v2.0.5.db");
			Del($"Welbelio.Glow.Lighthouse.{type}-v2.0.6.db");
		}
		catch
		{

		}
	}

	/// <summary>
	/// Same as InitSqliteDBUnsafe, except that a failure is only reported through DebugEx.Assert.
	/// </summary>
	public static void InitSqliteDB(string dest, string type)
	{
		try
		{
			InitSqliteDBUnsafe(dest, type);
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "WARN ** Failed to init sqlite db file");
		}
	}

	/// <summary>
	/// Copies init_{type}.db from the application folder to dest only when dest is missing and the
	/// seed file exists. Returns true only when a copy was made.
	/// </summary>
	public static bool InitSqliteDBUnsafe(string dest, string type)
	{
		var init = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location)!, "init_" + type + ".db");

		if (!File.Exists(dest) && File.Exists(init))
		{
			var initData = File.ReadAllBytes(init);
			File.WriteAllBytes(dest, initData);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Unlike InitSqliteDBUnsafe, this overwrites dest whenever the seed file exists.
	/// </summary>
	public static bool ReplaceInitSqliteDBUnsafe(string dest, string type)
	{
		var init = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location)!, "init_" + type + ".db");

		if (File.Exists(init))
		{
			var initData = File.ReadAllBytes(init);
			File.WriteAllBytes(dest, initData);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Maps each member to the member of Methods2 with the same name; any value not listed maps to
	/// NONE.
	/// </summary>
	public static Methods2 ToMethods2(this Methods m)
	{
		return m switch
		{
			Methods.NONE => Methods2.NONE,
			Methods.GET => Methods2.GET,
			Methods.POST => Methods2.POST,
			Methods.PUT => Methods2.PUT,
			Methods.DELETE => Methods2.DELETE,
			Methods.PATCH => Methods2.PATCH,
			Methods.OPTIONS => Methods2.OPTIONS,
			Methods.HEAD => Methods2.HEAD,
			Methods.QUERY => Methods2.QUERY,
			Methods.gRPC => Methods2.gRPC,
			Methods.PUSH_EVENT_CONNECT => Methods2.PUSH_EVENT_CONNECT,
			Methods.PUSH_EVENT_DISCONNECT => Methods2.PUSH_EVENT_DISCONNECT,
			Methods.PUSH_EVENT_REGISTER => Methods2.PUSH_EVENT_REGISTER,
			Methods.PUSH_CALL => Methods2.PUSH_CALL,
			_ => Methods2.NONE,
		};
	}

	/// <summary>
	/// The reverse of ToMethods2, with any value not listed mapping to Methods.NONE.
	/// </summary>
	public static Methods ToMethods(this Methods2 m)
	{
		return m switch
		{
			Methods2.NONE => Methods.NONE,
			Methods2.GET => Methods.GET,
			Methods2.POST => Methods.POST,
			Methods2.PUT => Methods.PUT,
			Methods2.DELETE => Methods.DELETE,
			Methods2.PATCH => Methods.PATCH,
			Methods2.OPTIONS => Methods.OPTIONS,
			Methods2.HEAD => Methods.HEAD,
			Methods2.QUERY => Methods.QUERY,
			Methods2.gRPC => Methods.gRPC,
			Methods2.PUSH_EVENT_CONNECT => Methods.PUSH_EVENT_CONNECT,
			Methods2.PUSH_EVENT_DISCONNECT => Methods.PUSH_EVENT_DISCONNECT,
			Methods2.PUSH_EVENT_REGISTER => Methods.PUSH_EVENT_REGISTER,
			Methods2.PUSH_CALL => Methods.PUSH_CALL,
			_ => Methods.NONE,
		};
	}
}
