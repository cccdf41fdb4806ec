// The typed model binder interfaces the host resolves from its services: one per shape of
// parameter (element binders, collections, enums, nullables, dictionaries, services, feature
// flags and JSON). Each is the untyped IModelBinder tied to the parameter type T.
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

/// <summary>
/// Binds values of type T.
/// </summary>
internal interface IModelBinder<T> : IModelBinder { }

/// <summary>
/// Marks binders that take every value of a repeated key, not only the first.
/// </summary>
internal interface IModelBinderCollection : IModelBinder { }

internal interface IModelBinderCollection<T> : IModelBinderCollection { }
internal interface IModelBinderArray<T> : IModelBinderCollection { }
internal interface IModelBinderList<T> : IModelBinderCollection { }
internal interface IModelBinderSet<T> : IModelBinderCollection { }
internal interface IModelBinderDictionary<T> : IModelBinderCollection { }
internal interface IModelBinderEnum<T> : IModelBinder { }
internal interface IModelBinderNullable<T> : IModelBinder { }
internal interface IModelBinderFromServices<T> : IModelBinder { }
internal interface IModelBinderFromAppFeatureFlags<T> : IModelBinder { }
internal interface IJsonBinder<T> : IModelBinder { }

/// <summary>
/// The JSON reader the JSON binder uses for single string values.
/// </summary>
internal interface IInputFormatterJsonSerializer
{
    T? Deserialize<T>(string json);
}

/// <summary>
/// Reads an action parameter from the request body: from payload when the whole body came with
/// the request, else from body.
/// </summary>
internal interface IInputFormatter
{
    ValueTask<object?> ReadAsync(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues contentType, ReadOnlyMemory<byte> payload, Stream? body, CancellationToken cancellationToken);
}

/// <summary>
/// The input formatter for parameters of type T.
/// </summary>
internal interface IInputFormatter<T> : IInputFormatter { }

/// <summary>
/// The output formatter for results of type T.
/// </summary>
internal interface IOutputFormatter<T> : IOutputFormatter { }
