using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK;

/// <summary>
/// Photon and form-file headers over the caller-owned dictionary (see CommonDictionary).
/// </summary>
[HideApiDocumentation]
internal sealed class HeadersDictionary(Dictionary<string, StringValues> target) : CommonDictionary(target), IHeaderDictionary
{
}

/// <summary>
/// Query parameters of an action request over the caller-owned dictionary.
/// </summary>
[HideApiDocumentation]
internal sealed class QueryDictionary(Dictionary<string, StringValues> target) : CommonDictionary(target), IRequestQuery
{
}

/// <summary>
/// Form fields of an action request over the caller-owned dictionary.
/// </summary>
[HideApiDocumentation]
internal sealed class FormDictionary(Dictionary<string, StringValues> target) : CommonDictionary(target), IFormDictionary
{
}

/// <summary>
/// Shared empty, read-only collection the dictionary wrappers hand out when they wrap nothing.
/// </summary>
[HideApiDocumentation]
internal static class emptyCollection<T>
{
   public static readonly ICollection<T> Empty = Array.Empty<T>();
}
