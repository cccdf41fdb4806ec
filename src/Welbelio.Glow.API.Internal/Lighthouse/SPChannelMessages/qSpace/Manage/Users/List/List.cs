/*
 * Defines an empty request and a response that returns users with their roles. The request has no
 * keys and serializes as an empty map. The response adds a list of users, and each user nests a
 * RoleInfo list in which every role pairs an optional numeric id with a name.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.List;


[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType 
{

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
    /// The wire key is "User" while the property is Users, so any peer reading or writing this map
    /// must use the singular key.
    /// </summary>
    [global::MessagePack.KeyAttribute ("User")]
    public global::System.Collections.Generic.List<User> Users { get; set; }


    [global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public class User
    {
        [global::MessagePack.KeyAttribute ("Id")]
        public long Id { get; set; }

        [global::MessagePack.KeyAttribute ("Name")]
        public string Name { get; set; }

        [global::MessagePack.KeyAttribute ("Username")]
        public string Username { get; set; }


        [global::MessagePack.KeyAttribute ("Roles")]
        public global::System.Collections.Generic.List<RoleInfo> Roles { get; set; }


        [global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public class RoleInfo 
        {
            /// <summary>
            /// Declared as long?, unlike the long role ids sent in the add and edit requests, so a
            /// role here can arrive with a nil id and only a name.
            /// </summary>
            [global::MessagePack.KeyAttribute ("Id")]
            public long? Id { get; set; }

            [global::MessagePack.KeyAttribute ("Name")]
            public string Name { get; set; }
        }
    }
}
