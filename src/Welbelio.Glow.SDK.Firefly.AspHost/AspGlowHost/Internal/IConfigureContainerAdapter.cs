/*
 * Non-generic contract that lets differently typed container-configuration delegates share one
 * list.
 */
using Microsoft.Extensions.Hosting;

namespace Welbelio.Glow.SDK.Firefly.AspHost.AspGlowHost.Internal
{
    internal interface IConfigureContainerAdapter
    {
        void ConfigureContainer(HostBuilderContext hostContext, object containerBuilder);
    }
}
