/*
 * Hooks the Lighthouse into the .NET generic host as a hosted service. Configure registers it,
 * StartAsync does no work, and StopAsync hands host shutdown to Program.StopAsync, so the host's
 * stop sequence waits on that task.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Welbelio;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.MetricsDatabase;
using Welbelio.Glow.Lighthouse.SPChannelServer;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedCache;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedJobs;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedMutex;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.SPChannel;
using Welbelio.VFSharp;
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

		public static void Configure(IServiceCollection services)
		{
			// Registration through AddHostedService is what makes the host call StartAsync and
			// StopAsync on this class.
			services.AddHostedService<Startup>();
		}
		// -----------
		public Task StartAsync(CancellationToken cancellationToken)
		{
			return Task.CompletedTask;
		}
		/// <summary>
		/// Returns Program.StopAsync directly, so the host's shutdown timeout applies to whatever
		/// that method awaits.
		/// </summary>
		public Task StopAsync(CancellationToken cancellationToken)
		{
			// Perform post-shutdown activities here
			return Program.StopAsync();
		}
	}
}
