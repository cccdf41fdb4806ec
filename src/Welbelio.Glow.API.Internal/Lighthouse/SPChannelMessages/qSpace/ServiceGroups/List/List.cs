/*
 * Defines the message pair for listing service groups. The request has no keys and serializes as
 * an empty map. The reply carries the usual IsSuccess, IsPermissionDenied and Message keys plus a
 * list of ServiceGroupDescriptor records, each with Id, Name, Description and its entity and
 * service string lists.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.List;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
}


/// <summary>
/// Holds an entity's Id, Type and Name as strings; it is a separate type from the one with the same
/// name under ServiceGroups.Get.
/// </summary>
[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class ServiceGroupEntityDescriptor : SafeType 
{
    [global::MessagePack.KeyAttribute ("Id")]
    public string Id { get; set; }

    [global::MessagePack.KeyAttribute ("Type")]
    public string Type { get; set; }

    [global::MessagePack.KeyAttribute ("Name")]
    public string Name { get; set; }
}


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


    /// <summary>
    /// Entities and Services are string lists with no initializer, so a descriptor can send nil for
    /// either, which is distinct on the wire from an empty array.
    /// </summary>
    [global::MessagePack.KeyAttribute ("Entities")]
    public global::System.Collections.Generic.List<string> Entities { get; set; }


    [global::MessagePack.KeyAttribute ("Services")]
    public global::System.Collections.Generic.List<string> Services { get; set; }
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


    /// <summary>
    /// The key ServiceGroups matches the one used by GetEntityGroups, but the elements here are the
    /// fuller descriptor that includes the entity and service lists.
    /// </summary>
    [global::MessagePack.KeyAttribute ("ServiceGroups")]
    public global::System.Collections.Generic.List<ServiceGroupDescriptor> ServiceGroups { get; set; }
}
