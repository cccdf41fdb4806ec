/*
 * Declares the connection sync actions as static methods on an abstract class: DownloadConnections
 * (Get, with its request marked FromQueryRoot) and UploadConnections (Post) exchange
 * ConnectionDescriptor lists through DTOs.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Sync.Connections
{
    public abstract class Actions
    {
        [Action(Methods.Get)]
        public static Dtos.DownloadConnections.Response DownloadConnections([Required][FromQueryRoot] Dtos.DownloadConnections.Request req)
        {
            return null;
        }

        [Action(Methods.Post)]
        public static Dtos.UploadConnections.Response UploadConnections([Required] Dtos.UploadConnections.Request req)
        {
            return null;
        }

        /// <summary>
        /// The Delete actions return void and take raw long ids instead of a DTO.
        /// </summary>
        [Action(Methods.Delete)]
        public static void DeleteConnection(long id)
        {
        }

        [Action(Methods.Delete)]
        public static void DeleteConnections(IList<long> ids)
        {
        }
    }
}
