/*
 * Defines the MessagePack payload of a Hail request. It holds flat identity fields for the machine
 * and user, name-based group collections, and a list of nested quantum space records. Each quantum
 * space record holds per-domain and per-service details keyed by string. Every member has a string
 * key, so the object is written as a map keyed by those names, and renaming a key stops it
 * matching data written under the old name. The nested types exist only as parts of this message
 * and have no behavior of their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
    /// <summary>
    /// Bit-mask values stored in one byte: IsEphemeral is the lowest bit and None means no bit is
    /// set.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum RequestFlags : byte
    {
        None = 0,
        IsEphemeral = 0b0000_0001,
    }

    [Key("Flags")]
    public RequestFlags Flags { get; set; }

    /// <summary>
    /// StringInterningFormatter interns the decoded string, so repeated machine names share one
    /// instance; the default is empty, not null.
    /// </summary>
    [Key("MachineName")]
    [MessagePackFormatter(typeof(StringInterningFormatter))]
    public string MachineName { get; set; } = string.Empty;

    [Key("UserName")]
    [MessagePackFormatter(typeof(StringInterningFormatter))]
    public string UserName { get; set; } = string.Empty;

    /// <summary>
    /// A set, so a group name can appear at most once.
    /// </summary>
    [Key("EntityGroups")]
    public HashSet<string> EntityGroups { get; set; } = new();

    /// <summary>
    /// Each string key maps to a set of strings; keys are unique in the map and entries are unique
    /// within each set.
    /// </summary>
    [Key("ServiceGroups")]
    public Dictionary<string, HashSet<string>> ServiceGroups { get; set; } = new();

    /// <summary>
    /// Declared non-nullable but starts null, as do HardwareInfo, DataPath and Other, until
    /// assigned or deserialized.
    /// </summary>
    [Key("ServeOnlyQuantumSpace")]
    public string ServeOnlyQuantumSpace { get; set; } = default!;

    [Key("HardwareInfo")]
    public string HardwareInfo { get; set; } = default!;

    /// <summary>
    /// Starts as an empty list, so a sender that adds nothing still writes an empty array rather
    /// than nil.
    /// </summary>
    [Key("QuantumSpaces")]
    public List<QuantumSpaceInfo> QuantumSpaces { get; set; } = [];

    [Key("DataPath")]
    [MessagePackFormatter(typeof(StringInterningFormatter))]
    public string DataPath { get; set; } = default!;

    [Key("SDK_Compatibility_Version")]
    public uint SDK_Compatibility_Version { get; set; }

    [Key("Other")]
    [MessagePackFormatter(typeof(StringInterningFormatter))]
    public string Other { get; set; } = default!;

    /// <summary>
    /// One entry of QuantumSpaces, identified by Id and DeploymentId, with its domains and services
    /// keyed by string.
    /// </summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class QuantumSpaceInfo
    {
        [Key("Id")]
        public long Id { get; set; }

        [Key("DeploymentId")]
        public long DeploymentId { get; set; }

        [Key("Type")]
        public QuantumSpaceTypes Type { get; set; }

        [Key("EnvironmentName")]
        [MessagePackFormatter(typeof(StringInterningFormatter))]
        public string EnvironmentName { get; set; } = default!;

        /// <summary>
        /// Keyed by string, so each key appears at most once; every DomainInfo names its
        /// DefaultService as a string.
        /// </summary>
        [Key("Domains")]
        public Dictionary<string, DomainInfo> Domains { get; set; } = [];

        [Key("ServicesHashCode")]
        public uint ServicesHashCode { get; set; }

        [Key("Services")]
        public Dictionary<string, ServiceInfo> Services { get; set; } = [];



        /// <summary>
        /// Certificate details and HSTS setting for one entry of Domains; DefaultService is
        /// interned on decode.
        /// </summary>
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class DomainInfo
        {
            [Key("CertificateId")]
            public long CertificateId { get; set; }

            [Key("CertificateDeploymentVersion")]
            public uint CertificateDeploymentVersion { get; set; }

            [Key("StrictTransportSecurity")]
            public bool StrictTransportSecurity { get; set; }

            [Key("DefaultService")]
            [MessagePackFormatter(typeof(StringInterningFormatter))]
            public string DefaultService { get; set; } = default!;
        }

        /// <summary>
        /// Holds only a hash code for one entry of Services.
        /// </summary>
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class ServiceInfo
        {
            [Key("AppFeatureFlagsHashCode")]
            public int AppFeatureFlagsHashCode { get; set; }
        }
    }
}
