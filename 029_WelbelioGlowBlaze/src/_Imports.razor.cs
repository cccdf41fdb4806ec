namespace Welbelio.Glow.Blaze
{
    public class _Imports
    {
        /// <summary>
        /// The body is empty, so calling this does nothing.
        /// </summary>
        protected void Execute()
        {
        }
    }
}
