/*
 * Request and response pair for changing the anomaly-detector options. The request carries the
 * same twelve nullable floats, under the same key strings, as the Get response, so values read
 * with Get can be copied across field by field and sent back. The response reports only success,
 * permission denial and a message.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.MaLiOptions.Set
{
    /// <summary>
    /// Not sealed, unlike the response, so another type may derive from it.
    /// </summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Request : SafeType
    {
        /// <summary>
        /// Nullable, so a request can leave any option as null, sent as nil, rather than 0; the
        /// serializer writes every keyed property, null or not.
        /// </summary>
        [Key("MaLi_AnomalyDetector_RequestCount_Threshold")]
        public float? MaLi_AnomalyDetector_RequestCount_Threshold { get; set; }

        [Key("MaLi_AnomalyDetector_RequestCount_Sensitivity")]
        public float? MaLi_AnomalyDetector_RequestCount_Sensitivity { get; set; }

        [Key("MaLi_AnomalyDetector_RequestDuration_Threshold")]
        public float? MaLi_AnomalyDetector_RequestDuration_Threshold { get; set; }

        [Key("MaLi_AnomalyDetector_RequestDuration_Sensitivity")]
        public float? MaLi_AnomalyDetector_RequestDuration_Sensitivity { get; set; }

        [Key("MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold")]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold { get; set; }

        [Key("MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity")]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity { get; set; }

        [Key("MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold")]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold { get; set; }

        [Key("MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity")]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity { get; set; }

        [Key("MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold")]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold { get; set; }

        [Key("MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity")]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity { get; set; }

        [Key("MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold")]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold { get; set; }

        [Key("MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity")]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity { get; set; }
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        /// <summary>
        /// The outcome is only these two independent flags and a free-text message; no option
        /// values are echoed back.
        /// </summary>
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }

        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }
        [Key("Message")]
        public string Message { get; set; }
    }
}
