using System.Collections.Generic;

namespace Welbelio.Services.Glow.Discovery.v1.API.DataModels.Registration
{
    public static class Register
    {
        public sealed class Request
        {
            public string GroupKey { get; set; }
            public string EntityID { get; set; }
            public string EntityType { get; set; }
            public int Port { get; set; }
            public List<string> PrivateIP { get; set; }
        }
    }
}
