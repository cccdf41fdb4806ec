// Auto-Generated with Welbelio.Glow.CodeGenerator
//
// DO NOT EDIT
//
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Create
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("qSpaceName")] 
        public string? qSpaceName
        {
            get;
            set;
        }
        [Key("Description")] 
        public string? Description
        {
            get;
            set;
        }
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class DomainInfo
        {
            [Key("CertificateId")] 
            public long CertificateId
            {
                get;
                set;
            }
            [Key("StrictTransportSecurity")] 
            public bool StrictTransportSecurity
            {
                get;
                set;
            }
            [Key("DefaultService")] 
            public string? DefaultService
            {
                get;
                set;
            }
        }
        [Key("Domains")] 
        public Dictionary<string,DomainInfo>? Domains
        {
            get;
            set;
        }
        [Key("ExtraCORS")] 
        public List<string>? ExtraCORS
        {
            get;
            set;
        }
        [Key("IsVirtual")] 
        public bool IsVirtual
        {
            get;
            set;
        }
        [Key("DisableDeployments")] 
        public bool DisableDeployments
        {
            get;
            set;
        }
        [Key("Type")] 
        public QuantumSpaceTypes Type
        {
            get;
            set;
        }
        [Key("EnvironmentName")] 
        public string? EnvironmentName
        {
            get;
            set;
        }
        [Key("LoggingHandlingMode_IP")] 
        public PIIHandlingModes LoggingHandlingMode_IP
        {
            get;
            set;
        }
        [Key("LoggingHandlingMode_Email")] 
        public PIIHandlingModes LoggingHandlingMode_Email
        {
            get;
            set;
        }
        [Key("LoggingHandlingMode_Telephone")] 
        public PIIHandlingModes LoggingHandlingMode_Telephone
        {
            get;
            set;
        }
        [Key("LoggingHandlingMode_CreditCard")] 
        public PIIHandlingModes LoggingHandlingMode_CreditCard
        {
            get;
            set;
        }
        [Key("LogLevel_Prism")] 
        public Microsoft.Extensions.Logging.LogLevel LogLevel_Prism
        {
            get;
            set;
        }
        [Key("LogLevel_Kaleidoscope")] 
        public Microsoft.Extensions.Logging.LogLevel LogLevel_Kaleidoscope
        {
            get;
            set;
        }
        [Key("LogLevel_Firefly")] 
        public Microsoft.Extensions.Logging.LogLevel LogLevel_Firefly
        {
            get;
            set;
        }
        [Key("LogLevel_Lighthouse")] 
        public Microsoft.Extensions.Logging.LogLevel LogLevel_Lighthouse
        {
            get;
            set;
        }
        [Key("LoggingFlags_Prism")] 
        public API.Internal.Prism.LoggingFlags LoggingFlags_Prism
        {
            get;
            set;
        }
        [Key("LoggingFlags_Kaleidoscope")] 
        public API.Internal.Kaleidoscope.LoggingFlags LoggingFlags_Kaleidoscope
        {
            get;
            set;
        }
        [Key("LoggingFlags_Firefly")] 
        public API.Internal.Firefly.LoggingFlags LoggingFlags_Firefly
        {
            get;
            set;
        }
        [Key("LoggingFlags_Lighthouse")] 
        public LoggingFlags LoggingFlags_Lighthouse
        {
            get;
            set;
        }
        [Key("Children")] 
        public List<long>? Children
        {
            get;
            set;
        }
        [Key("XFrameOptions")] 
        public string? XFrameOptions
        {
            get;
            set;
        }
        [Key("GlobalRateLimit")] 
        public int GlobalRateLimit
        {
            get;
            set;
        }
        [Key("ServerTimings")] 
        public bool ServerTimings
        {
            get;
            set;
        }
        [Key("ResponseCompression")] 
        public Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCompressionPolicy ResponseCompression
        {
            get;
            set;
        }
        [Key("ResponseCaching")] 
        public Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCachingPolicy ResponseCaching
        {
            get;
            set;
        }
        [Key("GenerateDevCertificates")] 
        public bool GenerateDevCertificates
        {
            get;
            set;
        }
    }
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")] 
        public bool IsSuccess
        {
            get;
            set;
        }
        [Key("Message")] 
        public string? Message
        {
            get;
            set;
        }
    }
}
