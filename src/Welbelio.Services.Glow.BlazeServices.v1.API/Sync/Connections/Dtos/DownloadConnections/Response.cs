/*
 * DownloadConnections result: a success flag, a message, and the list of ConnectionDescriptor
 * items returned.
 */
using System.Collections.Generic;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Sync.Connections.Dtos.DownloadConnections
{
    public class Response
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public List<ConnectionDescriptor> Connections { get; set; }
    }
}
