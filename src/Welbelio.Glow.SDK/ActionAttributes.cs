namespace Welbelio.Glow.SDK;

/// <summary>
/// Marks a method as a service action answering to the given request methods.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class ActionAttribute : Attribute
{
    public Methods Method { get; }

    public ActionAttribute(Methods Method)
    {
        this.Method = Method;
    }
}

/// <summary>
/// Marks an action whose calls belong to an operation: calls carrying the same operation id are
/// routed to the same service instance.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class StickyOperationAttribute : Attribute
{
}

/// <summary>
/// Route template of an action, e.g. "users/{id}": the segments in braces are filled from the
/// action's parameters of the same name.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
public class RouteMapAttribute : Attribute
{
    public string Template { get; }

    public RouteMapAttribute(string Template)
    {
        this.Template = Template;
    }
}

/// <summary>
/// Alternative name of an API type or action, used in its URL instead of the declared name.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
public class ApiAliasAttribute : Attribute
{
    public string Alias { get; }

    public ApiAliasAttribute(string Alias)
    {
        this.Alias = Alias;
    }
}

/// <summary>
/// Base of service tags: a service type carries one attribute per tag, and the tag's name is the
/// attribute type's name without its "Tag" / "TagAttribute" suffix.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public abstract class ServiceTagAttribute : Attribute
{
}

public static class GlowSDKAbstractionsExtensions
{
    /// <summary>
    /// Whether a request made with one of the given methods carries a body (POST, PUT, PATCH or
    /// QUERY).
    /// </summary>
    public static bool AllowsBody(this Methods method)
    {
        return (method & (Methods.POST | Methods.PUT | Methods.PATCH | Methods.QUERY)) != Methods.NONE;
    }
}
