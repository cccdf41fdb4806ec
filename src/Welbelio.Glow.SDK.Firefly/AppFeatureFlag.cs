/*
 * Feature flags keep a raw value of type Tin in _Value, which is set from elsewhere in the
 * assembly, and turn it into a result of type Tout through GetValueAsync, optionally using the
 * caller's action context. The non-generic base offers GetObjectValueAsync so flags can be read
 * without knowing their types. The generic base routes that to GetValueAsync, and the typed JSON
 * flag overrides it to deserialize. Most subclasses return _Value unchanged; the IP allow-list,
 * percentage and JSON flags compute a result, and the trigger flag runs work when its value
 * changes.
 */
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly
{
    /// <summary>Non-generic base class for feature flags.</summary>
    public abstract class AppFeatureFlag : IAppFeatureFlag
    {
        /// <summary>
        /// Returns the flag's result boxed as object, so callers can read any flag without knowing
        /// Tin or Tout.
        /// </summary>
        internal abstract ValueTask<object?> GetObjectValueAsync(IActionContext? ctx);
    }

    /// <summary>Represents a feature flag.</summary>
    /// <typeparam name="Tin">The type of the base value.</typeparam>
    /// <typeparam name="Tout">The resulting type of this feature flag.</typeparam>
    public abstract class AppFeatureFlag<Tin, Tout> : AppFeatureFlag, IAppFeatureFlag<Tin, Tout>
    {
        /// <summary>
        /// Holds default(Tin) until it is assigned; derived types outside the assembly read it
        /// through CurrentValue.
        /// </summary>
        internal Tin? _Value;

        public abstract ValueTask<Tout?> GetValueAsync(IActionContext? ctx);
        protected Tin? CurrentValue => _Value;

        /// <summary>
        /// Receives both the new and the old raw values; the default does nothing and completes at
        /// once.
        /// </summary>
        protected internal virtual ValueTask OnValueChangedAsync(Tin newValue, Tin oldValue)
            => new ValueTask();

        /// <summary>
        /// A subclass that hides GetValueAsync with new is not reached here unless it also
        /// overrides this method, as AppFeatureFlagJson&lt;T&gt; does.
        /// </summary>
        internal override async ValueTask<object?> GetObjectValueAsync(IActionContext? ctx)
            => await GetValueAsync(ctx);
    }

    public abstract class AppFeatureFlagInt : AppFeatureFlag<int, int>
    {
        public override ValueTask<int> GetValueAsync(IActionContext? ctx)
        {
            return new ValueTask<int>(_Value);
        }
    }

    public abstract class AppFeatureFlagBool : AppFeatureFlag<bool, bool>, IAppFeatureFlagBoolContraint
    {
        public override ValueTask<bool> GetValueAsync(IActionContext? ctx)
        {
            return new ValueTask<bool>(_Value);
        }
    }

    public abstract class AppFeatureFlagFloat : AppFeatureFlag<float, float>, IAppFeatureFlagBoolContraint
    {
        public override ValueTask<float> GetValueAsync(IActionContext? ctx)
        {
            return new ValueTask<float>(_Value);
        }
    }

    public abstract class AppFeatureFlagString : AppFeatureFlag<string, string>
    {
        public override ValueTask<string?> GetValueAsync(IActionContext? ctx)
        {
            return new ValueTask<string?>(_Value);
        }
    }

    public abstract class AppFeatureFlagIPAddress : AppFeatureFlag<IReadOnlyList<IPAddress>, IReadOnlyList<IPAddress>>
    {
        public override ValueTask<IReadOnlyList<IPAddress>?> GetValueAsync(IActionContext? ctx)
        {
            return new ValueTask<IReadOnlyList<IPAddress>?>(_Value);
        }
    }

    public abstract class AppFeatureFlagIPAddressAllow : AppFeatureFlag<IReadOnlyList<IPAddress>, bool>, IAppFeatureFlagBoolContraint
    {
        public override ValueTask<bool> GetValueAsync(IActionContext? ctx)
        {
            if (ctx == null)
                return new ValueTask<bool>(false);

            var list = _Value;
            if (list == null || list.Count == 0)
                return new ValueTask<bool>(false);

            IPAddress? ip = null;
            // No context, an empty or null list, or an unparsable remote address all deny access
            // rather than throw.
            if (!IPAddress.TryParse(ctx.ConnectionInfo.RemoteIpAddress, out ip))
                return new ValueTask<bool>(false);

            if (ip == null)
                return new ValueTask<bool>(false);

            return new ValueTask<bool>(list.Contains(ip));
        }
    }

    public abstract class AppFeatureFlagJson : AppFeatureFlag<string, string>
    {
        public override ValueTask<string?> GetValueAsync(IActionContext? ctx)
        {
            return new ValueTask<string?>(_Value);
        }
    }

    public abstract class AppFeatureFlagJson<T> : AppFeatureFlagJson
    {
        [Autowire]
        private IJsonSerializer serializer;

        /// <summary>
        /// Deserializes the stored JSON text into T on every read; a null _Value yields a null
        /// result.
        /// </summary>
        internal override ValueTask<object?> GetObjectValueAsync(IActionContext? ctx)
        {
            if (_Value != null)
            {
                var data = serializer.Deserialize<T>(_Value);
                return new ValueTask<object?>(data);
            }
            return new ValueTask<object?>();
        }

        /// <summary>
        /// This hides the string-returning method instead of overriding it, so a caller holding
        /// AppFeatureFlagJson gets the raw JSON, while one holding AppFeatureFlagJson&lt;T&gt; gets
        /// T.
        /// </summary>
        public new ValueTask<T?> GetValueAsync(IActionContext? ctx)
        {
            if (_Value != null)
            {
                var data = serializer.Deserialize<T>(_Value);
                return new ValueTask<T?>(data);
            }
            return new ValueTask<T?>();
        }
    }

    public abstract class AppFeatureFlagPercentage : AppFeatureFlag<int, bool>, IAppFeatureFlagBoolContraint
    {
        public override ValueTask<bool> GetValueAsync(IActionContext? ctx)
        {
            // Next(0, 100) draws 0 to 99, so a value of 30 is true for 30 of the 100 possible
            // draws. A value of 0 or below is never true, and 100 or above is always true. Each
            // call draws again.
            return new ValueTask<bool>(System.Random.Shared.Next(0, 100) < _Value);
        }
    }

    public abstract class AppFeatureFlagTrigger : AppFeatureFlag<DateTimeOffset, DateTimeOffset>
    {
        protected abstract ValueTask OnTriggered(DateTimeOffset timestamp);
        /// <summary>
        /// OnTriggered is started on the thread pool and not awaited, so the change notification
        /// returns at once with the new timestamp passed along.
        /// </summary>
        protected internal override ValueTask OnValueChangedAsync(DateTimeOffset newValue, DateTimeOffset oldValue)
        {
            // Do not delay the caller
            _ = Task.Run(() => OnTriggered(newValue));
            return base.OnValueChangedAsync(newValue, oldValue);
        }
        public override ValueTask<DateTimeOffset> GetValueAsync(IActionContext? ctx)
            => new(_Value);
    }
}
