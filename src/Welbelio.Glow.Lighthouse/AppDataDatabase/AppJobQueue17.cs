using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a single app job queue
    /// </summary>
    public sealed class AppJobQueue17 : AppJobQueue
    {
    }
}
