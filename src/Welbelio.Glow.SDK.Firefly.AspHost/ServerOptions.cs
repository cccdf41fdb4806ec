/*
 * Options type with no members, requested by Server's constructor through IOptions<ServerOptions>.
 */
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.SDK.Firefly.AspHost
{
    [HideApiDocumentation]
    public class ServerOptions
    {
    }
}
