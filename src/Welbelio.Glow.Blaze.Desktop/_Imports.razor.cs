namespace Welbelio.Glow.Blaze
{
    public partial class _Imports
    {
    }
}
