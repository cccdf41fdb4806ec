using System.Collections.Generic;

namespace Welbelio.Services.Glow.Discovery.v1.API.DataModels.Query
{
    public sealed class Discovered
    {
        public List<EntityInfo> Entities { get; set; }

        public sealed class EntityInfo
        {
            public string EntityID { get; set; }
            public string EntityType { get; set; }
            public string PublicIP { get; set; }
            public int Port { get; set; }
        }
    }
}
