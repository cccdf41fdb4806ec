/*
 * Exposes configuration and the host environment, and takes callbacks that add app configuration
 * sources or register services.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;

namespace Welbelio.Glow.SDK.Firefly;

public interface IWebHostBuilderProxy
{
	IConfiguration Configuration { get; }
	IHostEnvironment HostingEnvironment { get; }
	/// <summary>
	/// Both configure methods return an IWebHostBuilderProxy, so calls can be chained.
	/// </summary>
	IWebHostBuilderProxy ConfigureAppConfiguration(Action<IConfigurationBuilder> configureAppConfigurations);
	IWebHostBuilderProxy ConfigureServices(Action<IServiceCollection> configureServices);
}
