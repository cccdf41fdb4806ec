/*
 * Repeatable marker for assemblies or classes whose type argument names a module type.
 */
namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
public sealed class IncludeModuleAttribute<T>: Attribute where T: IFireflyModule
{

}
