/*
 * Tries binding a parameter from a hierarchy node, returning success and writing the result by
 * ref.
 */
namespace Welbelio.Glow.SDK.Firefly;
public interface IModelBindFromHierarchy
{
	bool TryGetModelFromHierarchy(IActionContext context, ModelBindingParameterInfo paramInfo, ModelBindingValueHierachyNode value, ref object result);
}
