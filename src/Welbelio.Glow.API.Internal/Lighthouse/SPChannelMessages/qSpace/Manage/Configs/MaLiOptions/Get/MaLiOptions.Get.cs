/*
 * Request and response pair for reading the anomaly-detector options. The request has no members,
 * so the message type alone states what is wanted. The response adds the usual outcome flags and
 * message, then twelve nullable floats: a threshold and a sensitivity for each of six measures,
 * namely request count, request duration and the response status code classes 000, 2xx, 4xx and
 * 5xx.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.MaLiOptions.Get
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Request : SafeType
    {
        /// <summary>
        /// Explicit public parameterless constructor the serializer can use to create the request;
        /// with no keyed members the message carries no data.
        /// </summary>
        public Request()
        {
        }
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }

        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }

        [Key("Message")]
        public string Message { get; set; }

        /// <summary>
        /// Each option is a nullable float, so a null value, sent as nil, can be told apart from an
        /// explicit 0.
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
}
