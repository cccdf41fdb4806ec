using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a single app cache
    /// </summary>
    public sealed class AppCache16 : AppCache
    {
    }
}
