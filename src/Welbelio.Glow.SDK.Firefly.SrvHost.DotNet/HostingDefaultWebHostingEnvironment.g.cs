using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

/// <summary>
/// Provides information about the web hosting environment an application is running.
/// </summary>
sealed class DefaultWebHostingEnvironment : IWebHostEnvironment
{
    private IHostEnvironment HostEnvironment { get; set; }

    public DefaultWebHostingEnvironment(IHostEnvironment HostEnvironment)
    {
        this.HostEnvironment = HostEnvironment;
    }

    public string ApplicationName { get => HostEnvironment .ApplicationName ; set => HostEnvironment .ApplicationName  = value; }
    public IFileProvider ContentRootFileProvider { get => HostEnvironment.ContentRootFileProvider; set => HostEnvironment.ContentRootFileProvider = value; }
    public string ContentRootPath { get => HostEnvironment.ContentRootPath; set => HostEnvironment.ContentRootPath = value; }
    public string EnvironmentName { get => HostEnvironment.EnvironmentName; set => HostEnvironment.EnvironmentName = value; }
    public IFileProvider WebRootFileProvider { get; set; }
    public string WebRootPath { get; set; }
}
