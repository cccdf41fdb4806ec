/*
 * Defines the message pair for finding the service groups linked to one entity, given as an
 * EntityId string. The reply lists the matching groups as nested ServiceGroupDescriptor records
 * alongside the usual three keys.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.GetEntityGroups;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
    /// A string, like the entity ids in service group entity lists, not a long like group ids.
    /// </summary>
    [global::MessagePack.KeyAttribute ("EntityId")]
    public string EntityId { get; set; }
}


[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    [global::MessagePack.KeyAttribute ("IsSuccess")]
    public bool IsSuccess { get; set; }

    [global::MessagePack.KeyAttribute ("IsPermissionDenied")]
    public bool IsPermissionDenied { get; set; }

    [global::MessagePack.KeyAttribute ("Message")]
    public string? Message { get; set; }


    [global::MessagePack.KeyAttribute ("ServiceGroups")]
    public global::System.Collections.Generic.List<ServiceGroupDescriptor> ServiceGroups { get; set; }


    /// <summary>
    /// This nested descriptor holds only Id, Name and Description, unlike the top-level
    /// ServiceGroupDescriptor in the List namespace, which also carries Entities and Services; the
    /// two are separate types.
    /// </summary>
    [global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class ServiceGroupDescriptor : SafeType 
    {
        [global::MessagePack.KeyAttribute ("Id")]
        public long Id { get; set; }

        [global::MessagePack.KeyAttribute ("Name")]
        public string Name { get; set; }

        [global::MessagePack.KeyAttribute ("Description")]
        public string Description { get; set; }
    }
}
