/*
 * Carries validation limits, which default to a depth of 30, 50 errors and recursion turned on.
 */
namespace Welbelio.Glow.SDK
{
    public class ModelValidatorOptions {
        public int MaxDepth { get; set; } = 30;
        public int MaxErrors { get; set; } = 50;
        public bool IsRecursive { get; set; } = true;
    }

}
