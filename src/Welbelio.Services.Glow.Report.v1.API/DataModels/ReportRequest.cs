/*
 * Holds a client's report as JSON, with short keys for user, channel, product version, product and
 * license.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welbelio.Services.Glow.Report.v1.API.DataModels
{
    public class ReportRequest
    {
        [JsonPropertyName("uid")]
        public UInt64 UserID { get; set; }
        [JsonPropertyName("channel-id")]
        public String ChannelId { get; set; }
        [JsonPropertyName("pv")]
        public String ProductVersion { get; set; }
        [JsonPropertyName("pid")]
        public Int32 ProductId { get; set; }
        [JsonPropertyName("l")]
        public Int32 LicenseType { get; set; }

        /// <summary>
        /// These three properties have no JsonPropertyName, so their JSON names come from the
        /// property names and any serializer naming policy.
        /// </summary>
        public Int32 ReportType { get; set; }
        public String Message { get; set; }
        /// <summary>
        /// Object values arrive from System.Text.Json as JsonElement.
        /// </summary>
        public Dictionary<String, Object> ExtraInfo { get; set; }
    }
}
