/*
 * Binds a flat StringValues list of alternating keys and values into a Dictionary<string, T?>,
 * handing each value to the element binder given at construction.
 */
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders;

internal sealed class DictionaryBinder<T> : IModelBinderDictionary<T>
{
  private readonly IModelBinder<T> elementBinder;

  public DictionaryBinder(IModelBinder<T> elementBinder)
  {
    this.elementBinder = elementBinder;
  }

  public bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object? result)
  {
    int valueCount = value.Count;
    Dictionary<string, T?> modelDict = new Dictionary<string, T?>();
    // A trailing key with no value is ignored. A repeated key keeps its last bound value.
    for (int i = 0; i + 1 < valueCount; i += 2)
    {
      object? boundModel = null;
      // Each value is bound with a null parameter info. If the element binder rejects a value,
      // that pair is skipped and the rest of the dictionary is still built.
      if (elementBinder.TryGetModelFromString(context, null, value[i+1], ref boundModel))
        modelDict[value[i]!] = (T?)boundModel;
    }
    result = modelDict;
    // Returns true even with no values, giving an empty dictionary.
    return true;
  }
}
