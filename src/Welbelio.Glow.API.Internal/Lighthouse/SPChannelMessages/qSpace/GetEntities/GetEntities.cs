/*
 * Request, per-entity descriptor and response for querying entities. The request narrows by type
 * and id arrays, a service name and a set of flags. The response returns one EntityDescriptor per
 * entity, along with the disabled services and a disabled flag for the whole space.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetEntities
{
    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /// <summary>
        /// Each member is a single bit, so options combine with bitwise or. For example,
        /// GetDeploymentInfo | FetchProperties is 1 + 128 = 129, and None (0) selects no option.
        /// </summary>
        [Flags]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum eFlags
        {
            None = 0,
            GetDeploymentInfo = 1 << 0,
            GetServiceGroups = 1 << 1,
            Ephemeral = 1 << 2,
            NonEphemeral = 1 << 3,
            GetDisabledServices = 1 << 4,
            GetRuntimeEntities = 1 << 5,
            FilterUsingEntityGroups = 1 << 6,
            FetchProperties = 1 << 7
        }

        public string[] EntityTypes { get; set; }
        public string[] EntityIds { get; set; }
        /// <summary>
        /// Plain int with no unit in its type; zero is what an unset request sends.
        /// </summary>
        public int DeploymentInfoRequestTimeout { get; set; }
        public eFlags Flags { get; set; }
        public string? FilterForService { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EntityDescriptor : SafeType
    {
        [Flags]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum eFlags
        {
            None = 0,

            /// <summary>
            /// IsEphemeral is the only bit defined here, and it is separate from the request's
            /// Ephemeral bit of value 4.
            /// </summary>
            IsEphemeral = 1 << 0
        }

        public string Id { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public bool Responded { get; set; }
        public uint SDK_Compatibility_Version { get; set; }
        public eFlags Flags { get; set; }
        public long HologramDeploymentId { get; set; }
        /// <summary>
        /// Reuses the service descriptor from the FiberMessages GetDeploymentInfo response, so
        /// changing that type also changes the shape of this message.
        /// </summary>
        public List<FiberMessages.GetDeploymentInfo.Response.ServiceDescriptor> Services { get; set; }
        public List<string> ServiceGroups { get; set; }
        public bool IsOnline { get; set; }
        public float Health { get; set; }
        public int LastPingTimestamp { get; set; }
        /// <summary>
        /// The entity's stored settings (JSON text), filled only when the request sets FetchProperties.
        /// </summary>
        public string? Properties { get; set; }
    }


    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        public bool IsSuccess { get; set; }
        public bool IsPermissionDenied { get; set; }
        public string? Message { get; set; }
        public bool IsQSpaceDisabled { get; set; }
        public List<string> DisabledServices { get; set; }
        public List<EntityDescriptor> Entities { get; set; }
    }
}
