/*
 * Declares an empty marker attribute that carries no data or behavior.
 */
namespace Welbelio.Glow.SDK
{
    using System;
    
    /// <summary>
    /// Without AttributeUsage, it may target anything, once per target, inherited.
    /// </summary>
    public class IsBlazorWebAssemblyAttribute : Attribute
    {
    }
}
