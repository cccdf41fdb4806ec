namespace Welbelio.Glow.SDK;

/// <summary>
/// Marks a method as an interop action: other services call it through the fiber, under the key
/// "interop:" + its lowercased name.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class InteropAttribute : Attribute
{
}

/// <summary>
/// An attribute on a module type naming an API type whose actions the module serves.
/// </summary>
public interface IAPIAttribute
{
    Type API { get; }
}
