using System;

namespace Microsoft.CodeAnalysis
{
    //stubs to cover missing .NET Framework support for (optional) Roslyn features (REF: https://github.com/dotnet/runtime/issues/31346) which are only used by the C# SDK Roslyn source generators at compile time, and not shipped with programs
    internal sealed class EmbeddedAttribute : Attribute { }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>
        /// Must keep a single int constructor parameter to match how the attribute is applied.
        /// </summary>
        public RefSafetyRulesAttribute(int a) {
            this.Version = a;
        }
        public int Version { get; set; }
    }
}
