/*
 * Binds a string to enum T by trimming it and parsing it case-insensitively. A failed parse
 * returns false and leaves result untouched.
 */
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders;

internal sealed class EnumBinder<T> : IModelBinderEnum<T> where T : struct, Enum
{
  public bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object? result)
  {
    // StringValues.ToString joins several values with commas, and Enum.TryParse combines
    // comma-separated names.
    if (Enum.TryParse<T>(value.ToString()?.Trim()?.ToLowerInvariant(), ignoreCase: true, out T enumValue))
    {
      result = enumValue;
      return true;
    }
    
    return false;
  }
}
