/*
 * Adapts a general IHostEnvironment to IWebHostEnvironment: application name, content root path
 * and provider, and environment name are read from and written straight through to the wrapped
 * host environment, while the web root path and provider are stored only on this object.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.FileProviders;
using System.Runtime.CompilerServices;

namespace Welbelio.Glow.SwaggerGenCli;

internal sealed class DefaultWebHostingEnvironment : IWebHostEnvironment
{
    public string ApplicationName
    {
        get => HostEnvironment.ApplicationName;
        set => HostEnvironment.ApplicationName = value;
    }
    public IFileProvider ContentRootFileProvider
    {
        get => HostEnvironment.ContentRootFileProvider;
        set => HostEnvironment.ContentRootFileProvider = value;
    }
    public string ContentRootPath
    {
        get => HostEnvironment.ContentRootPath;
        set => HostEnvironment.ContentRootPath = value;
    }
    public string EnvironmentName
    {
        get => HostEnvironment.EnvironmentName;
        set => HostEnvironment.EnvironmentName = value;
    }
    /// <summary>
    /// Not forwarded and not set here, so it stays null until a caller assigns it.
    /// </summary>
    public IFileProvider? WebRootFileProvider { get; set; }
    public string? WebRootPath { get; set; }
    private IHostEnvironment HostEnvironment { get; set; }

    public DefaultWebHostingEnvironment(IHostEnvironment HostEnvironment)
    {
        this.HostEnvironment = HostEnvironment;
    }
}
