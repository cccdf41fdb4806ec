using Microsoft.AspNetCore.Http;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using System.Net.WebSockets;
using System.IO.Pipelines;
using MessagePack;
using Microsoft.Extensions.Options;
using Polly;
using Polly.Telemetry;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Configuration;
using Glow = Welbelio.Glow;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;


sealed class loggingBuilder : ILoggingBuilder
{
    public loggingBuilder(IServiceCollection services) => Services = services;

    public IServiceCollection Services { get; }
}
