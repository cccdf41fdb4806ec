/*
 * DownloadConnections request; it has no properties, so it carries no parameters.
 */
namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Sync.Connections.Dtos.DownloadConnections
{
    public class Request
    {
    }
}
