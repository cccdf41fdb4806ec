namespace Welbelio.Glow.SDK;

/// <summary>
/// Marks a type or member as internal plumbing that API documentation generators leave out.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
public sealed class HideApiDocumentationAttribute : Attribute
{
}
