/*
 * Adapts an IHostEnvironment to IWebHostEnvironment. The application name, content root path,
 * content root file provider and environment name are read and written straight through to the
 * wrapped environment, so a change made through either object shows on both. The web root path and
 * web root file provider are kept only on this object and stay null until something sets them.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.SDK.Firefly.AspHost
{
    internal class DefaultWebHostingEnvironment : IWebHostEnvironment
    {
        private IHostEnvironment HostEnvironment { get; set; }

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
        /// Not forwarded to the wrapped environment; these two values live only here.
        /// </summary>
        public IFileProvider WebRootFileProvider { get; set; }
        public string WebRootPath { get; set; }

        public DefaultWebHostingEnvironment(IHostEnvironment HostEnvironment)
        {
            this.HostEnvironment = HostEnvironment;
        }
    }

}
