namespace Welbelio.Glow.SDK.Client
{
    /// <summary>
    /// Holder for a value that an async method sets, since async methods cannot have out
    /// parameters.
    /// </summary>
    public sealed class AsyncOut<T>
    {
        public T Value { get; set; }
        public void SetValue(T value)
        {
            Value = value;
        }
    }
}
