using System;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Sync.Connections.Dtos
{
    /// <summary>
    /// One saved Blaze connection as the sync service stores it; UploadConnections takes a list of
    /// these and DownloadConnections returns them. Id is the cloud id (0 until the service assigns
    /// one through UploadConnections.Response.AssignedIds). No password data is carried.
    /// </summary>
    public class ConnectionDescriptor
    {
        public long Id { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }

        public bool IsDirectory { get; set; }
        public string Directory { get; set; }
        public int OrderIndex { get; set; }

        public string Hostname { get; set; }
        public int Port { get; set; }
        public bool UseSSL { get; set; }
        public string ServerPublicKey { get; set; }

        public string Username { get; set; }
        public string qSpace { get; set; }
        public bool UseCloudAuth { get; set; }

        public DateTime LastUpdated { get; set; }
    }
}
