using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;

namespace Welbelio.Services.Glow.Discovery.v1.API.Modules
{
    /// <summary>
    /// Discovery service API (called through GlowRestClient): the entities registered under a
    /// group key, optionally only those of one entity type.
    /// </summary>
    public abstract class Query
    {
        [Action(Methods.Get)]
        public static DataModels.Query.Discovered Discover([Required] string GroupKey, string EntityType)
        {
            return null;
        }
    }
}
