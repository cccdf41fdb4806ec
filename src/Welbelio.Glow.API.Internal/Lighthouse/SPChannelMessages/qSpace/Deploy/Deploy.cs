/*
 * Message types for deployment: a deployment info query, opening a channel with a deployment mode
 * or archive id, uploading a hologram, syncing files by hash, loading secrets and starting the
 * deploy. Each type is a MessagePack map keyed by property name. Several requests carry no fields,
 * so the message type alone is their whole content. The file sync requests share an abstract base
 * so they can be passed around through one type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Deploy
{
    /// <summary>
    /// Carries no fields, so an empty map is sent and the type alone identifies the request.
    /// </summary>
    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class GetDeploymentInfoRequest : SafeType
    {
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class GetDeploymentInfoResponse : SafeType
    {
        public bool IsSuccess { get; set; }
        public bool IsPermissionDenied { get; set; }
        public string? Message { get; set; }
        public Version? LighthouseVersion { get; set; }
        public long DeploymentId { get; set; }
        /// <summary>
        /// A HashSet, so adding the same string twice leaves one entry, and insertion order is not
        /// kept.
        /// </summary>
        public HashSet<string> DeployedFiles { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ChannelOpenRequest : SafeType
    {
        public NewDeploymentModes DeploymentMode { get; set; }
        /// <summary>
        /// Nullable, so a request can open the channel without naming an archive.
        /// </summary>
        public long? ArchiveId { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ChannelOpenResponse : SafeType
    {
        public Version? LighthouseVersion { get; set; }
        public bool HasSecrets { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class NewHologramRequest : SafeType
    {
        /// <summary>
        /// The whole hologram travels as one byte array in a single message.
        /// </summary>
        public byte[] Hologram { get; set; }
    }


    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class NewHologramResponse : SafeType
    {
        public bool IsSuccess { get; set; }
        public string? Message { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FileSyncChannelOpenRequest : SafeType
    {
        /// <summary>
        /// A HashSet, so duplicate hashes collapse into one entry before sending.
        /// </summary>
        public HashSet<string> FileHashes { get; set; }
    }

    /// <summary>
    /// Abstract and without MessagePack attributes; the derived requests carry the attributes and
    /// are encoded under their own concrete types.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class FileSyncCommonMessage : SafeType
    {
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FileSyncUploadRequest : FileSyncCommonMessage
    {
        public byte[] Data { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FileSyncCompletedRequest : FileSyncCommonMessage
    {
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FileSyncResponse : SafeType
    {
        public bool IsSuccess { get; set; }
        public string? Message { get; set; }
    }


    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FileSyncStreamStartRequest : FileSyncCommonMessage
    {
        /// <summary>
        /// Hash is a string, matching the string entries in FileHashes.
        /// </summary>
        public string Hash { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class LoadSecretsRequest : SafeType
    {
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class LoadSecretsResponse : SafeType
    {
        public bool IsSuccess { get; set; }
        public string? Message { get; set; }

        /// <summary>
        /// Keyed by string, so each key maps to exactly one ServiceInfo holding its loaded secret
        /// count.
        /// </summary>
        public Dictionary<string, ServiceInfo> Services { get; set; }

        [MessagePackObject(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class ServiceInfo
        {
            public int LoadedSecretCount { get; set; }
        }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class DeployRequest : SafeType
    {
    }


    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class DeployResponse : SafeType
    {
        public bool IsSuccess { get; set; }
        public string? Message { get; set; }
        public long DeploymentId { get; set; }
    }
}
