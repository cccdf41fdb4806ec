using System.Reflection;

namespace Welbelio.Glow.SDK.Firefly.ApiExplorer
{
    /// <summary>
    /// Represents runtime information about an action parameter for API exploration.
    /// </summary>
    [HideApiDocumentation]
    public class ActionParameterRuntimeInfo
    {
        /// <summary>
        /// When set, takes precedence over the type name in the parameter descriptor.
        /// </summary>
        public Type Type;

        public ParameterInfo MethodParameterInfo;

        public object DefaultValue;

        /// <summary>
        /// Defaults to None, which is documented as a query parameter.
        /// </summary>
        public ModelBindingSources BindingSource = ModelBindingSources.None;

        public string BindingSourceKey;
    }
}
