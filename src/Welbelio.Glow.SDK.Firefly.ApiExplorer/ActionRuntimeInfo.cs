using System.Reflection;

namespace Welbelio.Glow.SDK.Firefly.ApiExplorer
{
    /// <summary>
    /// Represents runtime information about an action, including its method, attributes, and parameter lookups.
    /// </summary>
    [HideApiDocumentation]
    public class ActionRuntimeInfo
    {
        /// <summary>
        /// Preferred over Method when both are set; its return type decides the 200 response type.
        /// </summary>
        public MethodInfo ApiMethod;

        public MethodInfo Method;

        public IReadOnlyList<Attribute> Attributes;

        /// <summary>
        /// Looked up by parameter name, ignoring case.
        /// </summary>
        public readonly Dictionary<string, ActionParameterRuntimeInfo> MethodParameterLookup = new(StringComparer.OrdinalIgnoreCase);
    }
}
