namespace Welbelio.Glow.SDK.Firefly.ApiExplorer
{
    /// <summary>
    /// Represents runtime module information for API exploration, including type details and associated actions.
    /// </summary>
    [HideApiDocumentation]
    public class ModuleRuntimeInfo
    {
        /// <summary>
        /// May be null; the action descriptor then has no controller type.
        /// </summary>
        public Type ModuleType;

        /// <summary>
        /// Keyed by "method:actionname", ignoring case.
        /// </summary>
        public readonly Dictionary<string, ActionRuntimeInfo> Actions = new(StringComparer.OrdinalIgnoreCase);

        public List<Type> ApiTypes;
    }
}
