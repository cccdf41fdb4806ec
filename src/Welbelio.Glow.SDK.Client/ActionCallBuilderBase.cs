/*
 * Holds the settings for one call to a remote method, described by a MethodInfo plus parallel
 * arrays of argument names, types and values. Callers chain fluent setters and then await the
 * builder. Each setter changes this same instance and returns it, so settings build up and a later
 * setter overrides an earlier one. Awaiting the builder or calling InvokeAsync leads to the
 * abstract _InvokeAsync<T>, which a subclass implements by reading the protected internal fields.
 * A token passed to InvokeAsync is merged into _CancellationToken for that invocation.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Welbelio.Glow.SDK.Client
{
    public abstract class ActionCallBuilderBase<TResp> : IActionCallBuilderBase<TResp>
    {
        public readonly MethodInfo Action;
        public readonly string[] ArgumentNames;
        public readonly Type[] ArgumentTypes;
        public readonly object?[] ArgumentValues;

        protected internal Type retType = default!;

        protected internal TimeSpan? _Timeout = default;
        protected internal TimeSpan? _ResponseCacheTimeout = default;
        /// <summary>
        /// Starts as the constructor's OperationID; WithOperationId replaces it.
        /// </summary>
        protected internal OperationId _OperationId;
        /// <summary>
        /// Defaults to true, so remote exceptions are thrown unless IgnoreRemoteExceptions or
        /// ThrowRemoteExceptions(false) is called.
        /// </summary>
        protected internal bool _ThrowExceptions = true;
        /// <summary>
        /// CancellationToken.None by default; InvokeAsync(token) may replace or temporarily link
        /// this value.
        /// </summary>
        protected internal CancellationToken _CancellationToken = CancellationToken.None;
        /// <summary>
        /// Stays null until the first WithServiceTag call, which creates it under the lock; keys
        /// are trimmed tag type names.
        /// </summary>
        protected internal Dictionary<string, string>? _ServiceTags = default;
        protected internal Action<JsonSerializerOptions>? _JsonConfigure;

        protected ActionCallBuilderBase(
              OperationId OperationID
            , MethodInfo Action
            , string[] ArgumentNames
            , Type[] ArgumentTypes
            , object?[] ArgumentValues
            )
        {
            _OperationId = OperationID;

            this.Action = Action;
            this.ArgumentNames = ArgumentNames;
            this.ArgumentTypes = ArgumentTypes;
            this.ArgumentValues = ArgumentValues;
        }

        /// <summary>
        /// Lets `await builder` start the call directly, with no per-invoke token and TResp as the
        /// result type.
        /// </summary>
        public TaskAwaiter<TResp> GetAwaiter()
            => InvokeAsync().GetAwaiter()
            ;

        public Task<TResp> InvokeAsync()
            => _InvokeAsync<TResp>();

        public Task<TUserResp> InvokeAsync<TUserResp>()
            where TUserResp : TResp
            => _InvokeAsync<TUserResp>();

        public Task<TResp> InvokeAsync(
                  CancellationToken cancellationToken
            )
            => _InvokeAsync<TResp>(cancellationToken);

        public Task<TUserResp> InvokeAsync<TUserResp>(
                  CancellationToken cancellationToken
            )
            where TUserResp : TResp
            => _InvokeAsync<TUserResp>(cancellationToken);

        /// <summary>
        /// The subclass performs the actual call, reading the timeout, token, tags and other fields
        /// at invocation time.
        /// </summary>
        protected abstract Task<T> _InvokeAsync<T>() where T : TResp;

        private async Task<T> _InvokeAsync<T>(
                  CancellationToken cancellationToken
            )
            where T : TResp
        {
            // A token that can never cancel adds nothing, so the stored _CancellationToken is used
            // unchanged.
            if (!cancellationToken.CanBeCanceled)
                return await _InvokeAsync<T>();

            // With no cancellable stored token, the caller's token simply takes its place and
            // stays stored after the call returns.
            if (cancellationToken.CanBeCanceled && !_CancellationToken.CanBeCanceled)
            {
                _CancellationToken = cancellationToken;
                return await _InvokeAsync<T>();
            }

            // Both tokens can cancel. The linked source cancels when either one does, and its
            // token is swapped in only while the call runs.
            var _originalToken = _CancellationToken;

            using (var linkedTCS = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _originalToken))
            {
                _CancellationToken = linkedTCS.Token;
                try
                {
                    return await _InvokeAsync<T>();
                }
                finally
                {
                    // Restoring here, before the using block disposes the linked source, keeps the
                    // field from pointing at a disposed source's token.
                    _CancellationToken = _originalToken; // Restore the original token
                }
            }
        }

        public ActionCallBuilderBase<TResp> ThrowRemoteExceptions()
        {
            _ThrowExceptions = true;
            return this;
        }

        public ActionCallBuilderBase<TResp> IgnoreRemoteExceptions()
        {
            _ThrowExceptions = false;
            return this;
        }

        public ActionCallBuilderBase<TResp> ThrowRemoteExceptions(bool throwExceptions)
        {
            _ThrowExceptions = throwExceptions;
            return this;
        }

        public ActionCallBuilderBase<TResp> WithTimeout(TimeSpan? timeout)
        {
            _Timeout = timeout;
            return this;
        }

        public ActionCallBuilderBase<TResp> WithResponseCacheTimeout(TimeSpan? timeout)
        {
            _ResponseCacheTimeout = timeout;
            return this;
        }

        public ActionCallBuilderBase<TResp> WithCancellationToken(CancellationToken token)
        {
            _CancellationToken = token;
            return this;
        }

        public ActionCallBuilderBase<TResp> WithOperationId(OperationId operationId)
        {
            _OperationId = operationId;
            return this;
        }

        public ActionCallBuilderBase<TResp> ConfigureJson(Action<JsonSerializerOptions> configure)
        {
            _JsonConfigure = configure;
            return this;
        }

        public ActionCallBuilderBase<TResp> WithServiceTag<TServiceTag>(string value)
            where TServiceTag : ServiceTagAttribute
        {
            // Example: RegionTagAttribute does not end in "Tag", so the first pass leaves it, and
            // the second strips "TagAttribute" to give "Region". RegionTag becomes "Region" in the
            // first pass. Both checks ignore case.
            var tagName = typeof(TServiceTag).Name;
            tagName = RemoveLast(tagName, "Tag", false);
            tagName = RemoveLast(tagName, "TagAttribute", false);

            // The lock guards lazy creation and insertion; setting the same tag again overwrites
            // its earlier value.
            lock (this)
            {
                _ServiceTags ??= [];
                _ServiceTags[tagName] = value;
                return this;
            }
        }

        IActionCallBuilderBase<TResp> IActionCallBuilderBase<TResp>.ThrowRemoteExceptions()
            => ThrowRemoteExceptions();
        IActionCallBuilderBase<TResp> IActionCallBuilderBase<TResp>.IgnoreRemoteExceptions()
            => IgnoreRemoteExceptions();
        IActionCallBuilderBase<TResp> IActionCallBuilderBase<TResp>.ThrowRemoteExceptions(bool throwExceptions)
            => ThrowRemoteExceptions(throwExceptions);
        IActionCallBuilderBase<TResp> IActionCallBuilderBase<TResp>.WithTimeout(TimeSpan? timeout)
            => WithTimeout(timeout);
        IActionCallBuilderBase<TResp> IActionCallBuilderBase<TResp>.WithResponseCacheTimeout(TimeSpan? timeout)
            => WithResponseCacheTimeout(timeout);
        IActionCallBuilderBase<TResp> IActionCallBuilderBase<TResp>.WithCancellationToken(CancellationToken token)
            => WithCancellationToken(token);
        IActionCallBuilderBase<TResp> IActionCallBuilderBase<TResp>.WithOperationId(OperationId operationId)
            => WithOperationId(operationId);
        IActionCallBuilderBase<TResp> IActionCallBuilderBase<TResp>.ConfigureJson(Action<JsonSerializerOptions> configure)
            => ConfigureJson(configure);
        IActionCallBuilderBase<TResp> IActionCallBuilderBase<TResp>.WithServiceTag<TServiceTag>(string value)
            => WithServiceTag<TServiceTag>(value);

        /// <summary>
        /// Trims count characters from the end, e.g. ("RegionTag", 3) gives Remove(6), which is
        /// "Region". A count at or above the length gives "", and null or empty input is returned
        /// as is.
        /// </summary>
        protected static string RemoveLast(string value, int count)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            if (count == 0)
                return value;
            if (count >= value.Length)
                return "";

            return value.Remove(value.Length - count);
        }

        protected static string RemoveLast(string value, string toRemove, bool CaseSensitive = true)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // Case-insensitive mode compares uppercased copies but trims the original string by
            // length, so the kept part keeps its casing.
            var _value = CaseSensitive ? value : value.ToUpperInvariant();

            if (_value.EndsWith(CaseSensitive ? toRemove : toRemove.ToUpperInvariant()))
                return RemoveLast(value, toRemove.Length);

            return value;
        }
    }
}
