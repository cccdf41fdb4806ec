/*
 * UploadConnections result: a success flag, a message, a SyncTimestamp DateTime, and AssignedIds,
 * a map from long keys to long values.
 */
using System;
using System.Collections.Generic;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Sync.Connections.Dtos.UploadConnections
{

    public class Response
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public DateTime SyncTimestamp { get; set; }
        public Dictionary<long, long> AssignedIds { get; set; }
    }
}
