/*
 * Delete request carrying both a single BucketId and a BucketIds array, which starts as null. It
 * is sent as a MessagePack map keyed by those names.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Request : SafeType
    {
        [Key("BucketId")]    public long      BucketId    { get; set; }
        [Key("BucketIds")]   public long[]    BucketIds   { get; set; }
    }

}
