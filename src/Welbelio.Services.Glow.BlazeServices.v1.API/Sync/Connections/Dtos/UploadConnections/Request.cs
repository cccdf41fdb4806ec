/*
 * UploadConnections input: a required list of ConnectionDescriptor items to send to the service.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Sync.Connections.Dtos.UploadConnections
{
    public class Request
    {
        [Required]
        public List<ConnectionDescriptor> Connections { get; set; }
    }
}
