using Welbelio.VFSharp.Common.FileStreams;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Welbelio;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Fiber.Messages.v1.Client_Server;
using Welbelio.Glow.API.Internal.Fiber.Messages.v1.Server_Client;
using Welbelio.Glow.API.Internal.Fiber.Messages.v1.Server_Server;
using Welbelio.Glow.API.Internal.Fiber.Parsers;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Common;
using Welbelio.Glow.Common.Types.Lighthouse;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.AppDataDatabase.Entities;
using Welbelio.Glow.Lighthouse.AppDataDatabase.Managers;
using Welbelio.Glow.Lighthouse.MasterDatabase;
using Welbelio.Glow.Lighthouse.MasterDatabase.Entities;
using Welbelio.Glow.Lighthouse.MasterDatabase.Managers;
using Welbelio.Glow.Lighthouse.MetricsDatabase;
using Welbelio.Glow.Lighthouse.MetricsDatabase.Entities;
using Welbelio.Glow.Lighthouse.MetricsDatabase.Managers;
using Welbelio.Glow.Lighthouse.SPChannelServer;
using Welbelio.Glow.Lighthouse.SPChannelServer.Processors;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedCache;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedJobs;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedMutex;
using Welbelio.Glow.Lighthouse.SubSystems.Incidents;
using Welbelio.Glow.Lighthouse.SubSystems.Metrics;
using Welbelio.Glow.Lighthouse.WebUI.API;
using Welbelio.Glow.Lighthouse.WebUI.API.Services;
using Welbelio.Glow.SDK.Hologram;
using Welbelio.NetTools;
using Welbelio.Serialization.BinaryStreams;
using Welbelio.SPChannel;
using Welbelio.SPChannel.v1;
using Welbelio.VFSharp;
using Welbelio.VFSharp.Common.Types.Streams;
using System.Buffers;
using System.IO.Compression;
using System.Net.Http.Headers;
using System.Runtime.Intrinsics.Arm;
using System.Runtime.Intrinsics.X86;
using System.Runtime.Versioning;
using System.Text.Json;
using System.Xml.Linq;
using static Welbelio.DebugEx;

namespace Welbelio.Glow.Lighthouse
{
	/// <summary>
	/// Hosted service used only for its shutdown hook. StartAsync does nothing.
	/// </summary>
	public class Startup : IHostedService
	{
		private readonly Microsoft.Extensions.Logging.ILogger logger;
		private readonly IHostApplicationLifetime appLifetime;
		// -----------
		public Startup(Microsoft.Extensions.Logging.ILogger<Startup> logger, Microsoft.Extensions.Hosting.IHostApplicationLifetime appLifetime)
		{
			this.logger = logger;
			this.appLifetime = appLifetime;
		}

		/// <summary>
		/// Registers this class so the host calls StopAsync when it shuts down.
		/// </summary>
		public static void Configure(IServiceCollection services)
		{
			services.AddHostedService<Startup>();
		}
		// -----------
		public Task StartAsync(CancellationToken cancellationToken)
		{
			return Task.CompletedTask;
		}
		/// <summary>
		/// The host awaits the returned task, so shutdown waits for Program.StopAsync. The
		/// cancellation token is not passed on.
		/// </summary>
		public Task StopAsync(CancellationToken cancellationToken)
		{
			// Perform post-shutdown activities here
			return Program.StopAsync();
		}
	}
}
