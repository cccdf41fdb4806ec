/*
 * Wraps a typed container-configuration delegate behind the non-generic
 * IConfigureContainerAdapter: callers pass the container builder as object, and the adapter casts
 * it back to TContainerBuilder before invoking the delegate.
 */
using Microsoft.Extensions.Hosting;
using System;

namespace Welbelio.Glow.SDK.Firefly.AspHost.AspGlowHost.Internal
{
    internal class ConfigureContainerAdapter<TContainerBuilder> : IConfigureContainerAdapter
    {
        private Action<HostBuilderContext, TContainerBuilder> _action;

        public ConfigureContainerAdapter(Action<HostBuilderContext, TContainerBuilder> action)
        {
            _action = action ?? throw new ArgumentNullException(nameof(action));
        }

        public void ConfigureContainer(HostBuilderContext hostContext, object containerBuilder)
        {
            // The cast throws InvalidCastException when containerBuilder is not a
            // TContainerBuilder.
            _action.Invoke(hostContext, (TContainerBuilder)containerBuilder);
        }
    }
}
