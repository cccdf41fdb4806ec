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

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("ById")] 
        public long ById
        {
            get;
            set;
        }
        [Key("ByName")] 
        public string? ByName
        {
            get;
            set;
        }
    }
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class qSpaceInfo
    {
        [Key("Id")] 
        public long Id
        {
            get;
            set;
        }
        [Key("Name")] 
        public string? Name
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
        [Key("IsOwner")] 
        public bool IsOwner
        {
            get;
            set;
        }
        [Key("HasAccess")] 
        public bool HasAccess
        {
            get;
            set;
        }
        [Key("OwnerId")] 
        public long OwnerId
        {
            get;
            set;
        }
        [Key("OwnerUsername")] 
        public string? OwnerUsername
        {
            get;
            set;
        }
        [Key("IsEnabled")] 
        public bool IsEnabled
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
        [Key("IsInMaintenance")] 
        public bool IsInMaintenance
        {
            get;
            set;
        }
        [Key("IsInInspect")] 
        public bool IsInInspect
        {
            get;
            set;
        }
        [Key("Inspect_UrlFilter")] 
        public string? Inspect_UrlFilter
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
        [Key("HasDeployPermissions")] 
        public bool HasDeployPermissions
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
        [Key("GitRepo")] 
        public string? GitRepo
        {
            get;
            set;
        }
        [Key("GitBranch")] 
        public string? GitBranch
        {
            get;
            set;
        }
        [Key("IncidentType")] 
        public IncidentTypes? IncidentType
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
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class DomainInfo
        {
            [Key("Domain")] 
            public string? Domain
            {
                get;
                set;
            }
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
        public List<DomainInfo>? Domains
        {
            get;
            set;
        }
        [Key("ExtraCORS")] 
        public string? ExtraCORS
        {
            get;
            set;
        }
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class UserInfo
        {
            [Key("Id")] 
            public long Id
            {
                get;
                set;
            }
            [Key("Username")] 
            public string? Username
            {
                get;
                set;
            }
        }
        [Key("AllowedUsers")] 
        public List<UserInfo>? AllowedUsers
        {
            get;
            set;
        }
        [Key("Children")] 
        public List<string>? Children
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
        [Key("DeploymentId")] 
        public long DeploymentId
        {
            get;
            set;
        }
        [Key("SlotId")] 
        public long? SlotId
        {
            get;
            set;
        }
        [Key("DeploymentVersion")] 
        public ulong DeploymentVersion
        {
            get;
            set;
        }
        [Key("Health")] 
        public float Health
        {
            get;
            set;
        }
        [Key("HasFaultedAlerts")] 
        public bool HasFaultedAlerts
        {
            get;
            set;
        }
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class EntityInfo
        {
            [Key("EntityType")] 
            public EntityTypes EntityType
            {
                get;
                set;
            }
            [Key("EntityId")] 
            public string? EntityId
            {
                get;
                set;
            }
            [Key("EntityName")] 
            public string? EntityName
            {
                get;
                set;
            }
        }
        [Key("Entities")] 
        public List<EntityInfo>? Entities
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
        [Key("Info")] 
        public qSpaceInfo? Info
        {
            get;
            set;
        }
    }
}
