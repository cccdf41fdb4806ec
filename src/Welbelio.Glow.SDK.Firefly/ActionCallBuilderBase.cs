/*
 * Holds the shared state of an outgoing call and lets callers set it through chained fluent
 * methods, each returning the same instance. Subclasses read the stored options and argument
 * arrays in their InvokeAsync override and hand them to a module delegate. Awaiting the builder
 * goes through GetAwaiter, which starts InvokeAsync, so every option must be set before the await.
 * The header and service-tag setters lock the instance while they create or change their
 * dictionaries; the other setters assign single fields without locking.
 */
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK;
using Polly;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public abstract class ActionCallBuilderBase<TResp> : IActionCallBuilder<TResp>
{
	internal ActionCallBuilderBase(string OperationID, MethodInfo Action, bool IsBroadcast, string[]? ArgumentNames, Type[]? ArgumentTypes, object[]? ArgumentValues)
	{
		this.OperationId = OperationID;
		// Action is required, and a null MethodInfo throws here at construction; the three
		// argument arrays may stay null when the call takes no arguments.
		this.Action = Action ?? throw new ArgumentNullException(nameof(Action));
		this.IsBroadcast = IsBroadcast;
		this.ArgumentNames = ArgumentNames;
		this.ArgumentTypes = ArgumentTypes;
		this.ArgumentValues = ArgumentValues;
	}

	/// <summary>
	/// Lets callers write "await builder" directly; each call starts a fresh InvokeAsync, so
	/// awaiting the same builder twice sends the call twice.
	/// </summary>
	public TaskAwaiter<TResp> GetAwaiter()
	{
		return InvokeAsync().GetAwaiter();
	}

	public abstract Task<TResp> InvokeAsync();

	public IActionCallBuilder<TResp> IncludeRemoteExceptions()
	{
		_IncludeRemoteExceptions = true;
		return this;
	}

	public IActionCallBuilder<TResp> IgnoreRemoteExceptions()
	{
		_IncludeRemoteExceptions = false;
		return this;
	}

	public IActionCallBuilder<TResp> IncludeRemoteExceptions(bool includeExceptions)
	{
		_IncludeRemoteExceptions = includeExceptions;
		return this;
	}

	public IActionCallBuilder<TResp> OnRemoteException(Action<IPhotonException> handler)
	{
		_OnRemoteException = handler;
		return this;
	}

	public IActionCallBuilder<TResp> WithResponseCacheTimeout(TimeSpan? timeout, string? requestCacheKey)
	{
		_ResponseCacheTimeout = timeout;
		_RequestCacheKey = requestCacheKey;
		return this;
	}

	public IActionCallBuilder<TResp> WithTimeout(TimeSpan? timeout)
	{
		_Timeout = timeout;
		return this;
	}

	public IActionCallBuilder<TResp> WithCancellationToken(CancellationToken token)
	{
		_CancellationToken = token;
		return this;
	}

	public IActionCallBuilder<TResp> WithProgressReportCB(InteropProgressReportCallbackDelegate? callback)
	{
		_ProgressReportCB = callback;
		return this;
	}

	public IActionCallBuilder<TResp> WithResiliencePolicy(IAsyncPolicy<TResp> policy)
	{
		_ResiliencePolicy = policy;
		return this;
	}

	/// <summary>
	/// An empty or whitespace value removes the tag for TTag, and when the last tag goes the
	/// dictionary is set back to null, so null means no tags; otherwise the value replaces any
	/// earlier value for TTag.
	/// </summary>
	public IActionCallBuilder<TResp> WithServiceTag<TTag>(string value) where TTag : ServiceTagAttribute
	{
		lock (this)
		{
			if (string.IsNullOrWhiteSpace(value))
			{
				if (_ServiceTags == null)
					return this;
				else
					_ServiceTags.Remove(typeof(TTag));
				if (_ServiceTags.Count == 0)
					_ServiceTags = null;
			}
			else
			{
				_ServiceTags ??= new();
				_ServiceTags[typeof(TTag)] = value;
			}
		}
		return this;
	}

	/// <summary>
	/// A null key is ignored without error, and a repeated key overwrites the earlier value instead
	/// of adding a second one.
	/// </summary>
	public IActionCallBuilder<TResp> WithHeader(string key, StringValues value)
	{
		if (key is not null)
		{
			lock (this)
			{
				_Headers ??= new();
				_Headers[key] = value;
			}
		}
		return this;
	}

	/// <summary>
	/// Items merge into any existing headers: for a duplicate key the later item wins, and items
	/// with a null key are skipped.
	/// </summary>
	public IActionCallBuilder<TResp> WithHeaders(IEnumerable<KeyValuePair<string, StringValues>>? items)
	{
		if (items is not null)
		{
			lock (this)
			{
				_Headers ??= new();
				foreach (var item in items)
					if (item.Key is not null)
						_Headers[item.Key] = item.Value;
			}
		}
		return this;
	}

	public IActionCallBuilder<TResp> AllowedResultTypes(ISet<Type>? types)
	{
		_AllowedReturnTypes = types;
		return this;
	}

	#region Properties

	public MethodInfo Action { get; private set; }

	public string[]? ArgumentNames { get; private set; }

	public Type[]? ArgumentTypes { get; private set; }

	public object[]? ArgumentValues { get; private set; }

	public string OperationId { get; private set; }

	public bool IsBroadcast { get; private set; }
	#endregion

	#region Variables
	protected internal string? _EntityId;
	protected internal Type? retType;
	protected internal TimeSpan? _Timeout;
	protected internal Action<IPhotonException>? _OnRemoteException;
	protected internal Dictionary<string, StringValues>? _Headers;
	protected internal Dictionary<Type, string>? _ServiceTags;
	/// <summary>
	/// Remote exceptions are included unless a caller turns them off.
	/// </summary>
	protected internal bool _IncludeRemoteExceptions = true;
	protected internal CancellationToken _CancellationToken = CancellationToken.None;
	protected internal InteropProgressReportCallbackDelegate? _ProgressReportCB;
	protected string? _RequestCacheKey = null;
	protected TimeSpan? _ResponseCacheTimeout = null;
	protected ISet<Type>? _AllowedReturnTypes = null;
	protected IAsyncPolicy<TResp>? _ResiliencePolicy = null;
	#endregion
}
