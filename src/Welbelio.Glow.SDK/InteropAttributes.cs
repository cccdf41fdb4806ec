namespace Welbelio.Glow.SDK;

/// <summary>
/// Marks a method as an interop action: other services call it through the fiber, under the key
/// "interop:" + its lowercased name.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class InteropAttribute : Attribute
{
    /// <summary>
    /// How the call's arguments are packed; MessagePack unless set.
    /// </summary>
    public InteropSerializers InputSerializer { get; set; } = InteropSerializers.MessagePack;

    /// <summary>
    /// How the call's return value is packed; MessagePack unless set.
    /// </summary>
    public InteropSerializers OutputSerializer { get; set; } = InteropSerializers.MessagePack;
}

/// <summary>
/// Wire formats of interop arguments and return values. MSGPack and JSON are other names of
/// MessagePack and Json.
/// </summary>
public enum InteropSerializers
{
    Unknown = 0,
    MessagePack = 1,
    Json = 2,
    MSGPack = MessagePack,
    JSON = Json,
}

/// <summary>
/// An attribute on a module type naming an API type whose actions the module serves.
/// </summary>
public interface IAPIAttribute
{
    Type API { get; }
}

/// <summary>
/// Marks the method that implements an interop declared on one of its module's API types.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class InteropBodyAttribute : Attribute
{
}

/// <summary>
/// Marks the method that implements an action declared on one of its module's API types,
/// answering to the given request methods.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class ActionBodyAttribute : Attribute
{
    public Methods Method { get; }

    public ActionBodyAttribute(Methods Method)
    {
        this.Method = Method;
    }
}
