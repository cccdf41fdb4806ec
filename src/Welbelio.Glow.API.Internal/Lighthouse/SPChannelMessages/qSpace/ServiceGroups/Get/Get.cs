/*
 * Defines the message pair for reading one service group by its 64-bit Id. The reply returns the
 * group's Name and Description, with its entities and services as plain string lists. The file
 * also declares a ServiceGroupEntityDescriptor that holds an entity's Id, Type and Name as
 * strings.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Get;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [global::MessagePack.KeyAttribute ("Id")]
    public long Id { get; set; } 
}


/// <summary>
/// Declared in this namespace apart from the identically named type under ServiceGroups.List, so
/// the two are distinct types even though their keys match.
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
public sealed class Response : SafeType
{
    [global::MessagePack.KeyAttribute ("IsSuccess")]
    public bool IsSuccess { get; set; }

    [global::MessagePack.KeyAttribute ("IsPermissionDenied")]
    public bool IsPermissionDenied { get; set; }

    [global::MessagePack.KeyAttribute ("Message")]
    public string? Message { get; set; }


    [global::MessagePack.KeyAttribute ("Name")]
    public string Name { get; set; }

    [global::MessagePack.KeyAttribute ("Description")]
    public string Description { get; set; }


    /// <summary>
    /// Entries are plain strings, not ServiceGroupEntityDescriptor objects, so the reply carries no
    /// type or name for each entity.
    /// </summary>
    [global::MessagePack.KeyAttribute ("Entities")]
    public global::System.Collections.Generic.List<string> Entities { get; set; }


    [global::MessagePack.KeyAttribute ("Services")]
    public global::System.Collections.Generic.List<string> Services { get; set; }
}
