/*
 * Request to switch a bucket on or off, with Enable choosing the direction and BucketId defaulting
 * to 0. It is sent as a MessagePack map keyed by those names.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Request : SafeType
    {
        [Key("BucketId")]    public long              BucketId  { get; set; } = 0;
        [Key("Enable")]      public bool              Enable    { get; set; }
    }

}
